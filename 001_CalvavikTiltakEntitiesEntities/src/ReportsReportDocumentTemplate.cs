/*
 * Links one report to one document template by ids, with a reference to each side.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ReportsReportDocumentTemplate
    {
        public int ReportId { get; set; }
        public int TemplateId { get; set; }

        public ReportsReport Report { get; set; }
        public DocumentDocumentTemplate Template { get; set; }
    }
}
