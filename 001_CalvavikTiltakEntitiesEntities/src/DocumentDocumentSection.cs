/*
 * Describes a section by name and code, with an execution order, two filter strings, a source
 * entity name and two nullable flags. Templates point to a section through their SectionId.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentDocumentSection
    {
        public DocumentDocumentSection()
        {
        }

        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public string SectionCode { get; set; }
        /// <summary>
        /// A required integer; this class neither sorts by it nor checks that its values are
        /// unique.
        /// </summary>
        public int ExecutionOrder { get; set; }
        public string Filter1 { get; set; }
        public string Filter2 { get; set; }
        public string SourceEntity { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// Nullable bool, so null is a third state besides true and false; templates carry a flag
        /// with the same name.
        /// </summary>
        public bool? SystemOnly { get; set; }
        public bool? TemplateSourceEntity { get; set; }

        public ICollection<DocumentDocumentTemplate> DocumentDocumentTemplate { get; set; }
    }
}
