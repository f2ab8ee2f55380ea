/*
 * Holds one profession entry: a name, an optional ReportAs value, optional row numbers for three
 * reports, a Styrkcode string, audit fields and the program orders that point to it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramProfession
    {
        public ProgramProfession()
        {
        }

        public int ProfessionId { get; set; }
        public string Profession { get; set; }
        public int? ReportAs { get; set; }
        public bool Suspended { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// These three row fields are nullable ints and stay null unless set; they are independent
        /// of each other.
        /// </summary>
        public int? RowInRptTertial { get; set; }
        public int? RowInRptHalfyear { get; set; }
        public int? RowInYearReport { get; set; }
        public string Styrkcode { get; set; }

        /// <summary>
        /// Null after construction, since the empty constructor assigns nothing.
        /// </summary>
        public ICollection<ProgramProgramOrder> ProgramProgramOrder { get; set; }
    }
}
