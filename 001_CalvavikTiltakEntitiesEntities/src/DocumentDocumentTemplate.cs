/*
 * Describes a document template: its description, category, file bytes and extension, section and
 * timestamps, with created, changed and locked-by user references. Documents, report links and
 * tasks point back to it. Unlike DocumentBlobDocument, it has LockedByUserId but no Locked flag
 * and no lock time.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentDocumentTemplate
    {
        public DocumentDocumentTemplate()
        {
        }

        public int TemplateId { get; set; }
        public string Description { get; set; }
        public bool Suspended { get; set; }
        public int? TemplateCategoryId { get; set; }
        /// <summary>
        /// The template bytes are stored inline, next to the optional BlobFileId reference; nothing
        /// in this class keeps the two in step.
        /// </summary>
        public byte[] Template { get; set; }
        public string FileExtension { get; set; }
        public int? LockedByUserId { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateChanged { get; set; }
        public DateTime? FileDateTimeStamp { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? BlobFileId { get; set; }
        public int? SectionId { get; set; }
        /// <summary>
        /// Nullable like SystemOnly on DocumentDocumentSection, so null is a different value from
        /// false.
        /// </summary>
        public bool? SystemOnly { get; set; }

        public DocumentBlobFile BlobFile { get; set; }
        public AuthorizationUser ChangedByUser { get; set; }
        public AuthorizationUser CreatedByUser { get; set; }
        public AuthorizationUser LockedByUser { get; set; }
        public DocumentDocumentSection Section { get; set; }
        public DocumentTemplateCategory TemplateCategory { get; set; }
        public ICollection<DocumentBlobDocument> DocumentBlobDocument { get; set; }
        public ICollection<ReportsReportDocumentTemplate> ReportsReportDocumentTemplate { get; set; }
        public ICollection<TaskTask> TaskTask { get; set; }
    }
}
