/*
 * Holds one work prevention entry: its text, a Suspended flag, optional ReportAs and
 * RowInYearReport values, audit fields and the program orders that point to it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramWorkPrevention
    {
        public ProgramWorkPrevention()
        {
        }

        public int WorkPreventionId { get; set; }
        public bool Suspended { get; set; }
        /// <summary>
        /// ReportAs and RowInYearReport are int? and stay null unless set.
        /// </summary>
        public int? ReportAs { get; set; }
        public string WorkPrevention { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? RowInYearReport { get; set; }

        /// <summary>
        /// Null after construction until assigned.
        /// </summary>
        public ICollection<ProgramProgramOrder> ProgramProgramOrder { get; set; }
    }
}
