/*
 * Describes why a program order ends: a text, an ActiveEnd flag, an optional InternalTransition
 * flag, an optional external end reason, and row positions for several reports. It also holds
 * audit stamps, the orders that end for this reason, and its links to program types.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramEndReason
    {
        public int EndReasonId { get; set; }
        public bool ActiveEnd { get; set; }
        public string EndReason { get; set; }
        public int? ReportAs { get; set; }
        /// <summary>
        /// Nullable, so an end reason need not map to an external one.
        /// </summary>
        public int? ExternalEndReasonId { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// Each RowIn field is its own nullable row position, one per report, so each can be left
        /// unset on its own.
        /// </summary>
        public int? RowInRptTertial { get; set; }
        public bool? InternalTransition { get; set; }
        public int? RowInRptHalfyear { get; set; }
        public int? RowInYearReport { get; set; }
        public int? RowInRptResRapAvkl { get; set; }
        public int? RowInRptResRapOppfT1 { get; set; }
        public int? RowInRptResRapOppfT2 { get; set; }
        public int? RowInRptResRapAft { get; set; }
        public int? RowInRptResRapAvklFylke { get; set; }

        public ProgramExternalEndReason ExternalEndReason { get; set; }
        public ICollection<ProgramProgramOrder> ProgramProgramOrder { get; set; }
        public ICollection<ProgramProgramTypeEndReason> ProgramProgramTypeEndReason { get; set; }
    }
}
