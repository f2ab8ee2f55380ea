/*
 * Names an objective-achieved outcome, with a Suspended flag and audit stamps, and lists the
 * program orders that record it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramObjectiveAchieved
    {
        public int ObjectiveAchievedId { get; set; }
        public string ObjectiveAchieved { get; set; }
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
