/*
 * Holds one named section with its own id and audit fields, optionally tied to a report.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ReportsReportSection
    {
        public int ReportSectionId { get; set; }
        /// <summary>
        /// Nullable, unlike ReportsReportParameter.ReportId, so a section can exist without a
        /// report.
        /// </summary>
        public int? ReportId { get; set; }
        public string ReportSection { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ReportsReport Report { get; set; }
    }
}
