/*
 * Names an employment category with optional ReportAs and RowInYearReport numbers, a Suspended
 * flag and audit stamps, and lists the actors and program orders that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramEmployedIn
    {
        public int EmployedInId { get; set; }
        public string EmployedIn { get; set; }
        /// <summary>
        /// Both numbers are nullable ints, so either one can be unset.
        /// </summary>
        public int? ReportAs { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? RowInYearReport { get; set; }

        public ICollection<ActorActor> ActorActor { get; set; }
        public ICollection<ProgramProgramOrder> ProgramProgramOrder { get; set; }
    }
}
