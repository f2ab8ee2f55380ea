/*
 * Pairs an ApplicationParameter string with a ReportParameter string for one report, with its own
 * id and audit fields.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ReportsReportParameter
    {
        public int ReportParameterId { get; set; }
        public string ApplicationParameter { get; set; }
        public string ReportParameter { get; set; }
        /// <summary>
        /// A non-nullable int, so every parameter row names a report id.
        /// </summary>
        public int ReportId { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ReportsReport Report { get; set; }
    }
}
