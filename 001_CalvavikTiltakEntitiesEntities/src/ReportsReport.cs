/*
 * Holds one report: a code, a path and audit fields, plus four collections linking it to user
 * groups, document templates, parameters and sections.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ReportsReport
    {
        public ReportsReport()
        {
        }

        public int ReportId { get; set; }
        public string ReportCode { get; set; }
        public string ReportPath { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// All four collections are null after construction, since the empty constructor assigns
        /// nothing.
        /// </summary>
        public ICollection<AuthorizationUserGroupReport> AuthorizationUserGroupReport { get; set; }
        public ICollection<ReportsReportDocumentTemplate> ReportsReportDocumentTemplate { get; set; }
        public ICollection<ReportsReportParameter> ReportsReportParameter { get; set; }
        public ICollection<ReportsReportSection> ReportsReportSection { get; set; }
    }
}
