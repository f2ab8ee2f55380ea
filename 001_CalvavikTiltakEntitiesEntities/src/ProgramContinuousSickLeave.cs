/*
 * Names a continuous sick leave category, with a Suspended flag and audit stamps, and lists the
 * program orders that use it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramContinuousSickLeave
    {
        public int ContinuousSickLeaveId { get; set; }
        public string ContinuousSickLeave { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Null on a new instance until it is assigned.
        /// </summary>
        public ICollection<ProgramProgramOrder> ProgramProgramOrder { get; set; }
    }
}
