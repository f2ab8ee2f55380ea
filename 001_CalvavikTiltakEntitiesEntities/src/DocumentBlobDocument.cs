/*
 * Holds one stored document: its bytes, file extension, title and timestamps, an optional template
 * and blob file, and its lock and editing state. Four separate user references record who is
 * editing the document, who created it, who changed it and who locked it. The document is shared
 * with actors and with user groups through join collections.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentBlobDocument
    {
        public DocumentBlobDocument()
        {
        }

        public int BlobDocumentId { get; set; }
        /// <summary>
        /// These bytes are separate from the File bytes of the referenced DocumentBlobFile, and
        /// nothing in this class keeps the two in step.
        /// </summary>
        public byte[] Doc { get; set; }
        public string FileExtension { get; set; }
        public string Title { get; set; }
        public int? TemplateId { get; set; }
        public int? BeingEditedByUserId { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateChanged { get; set; }
        public DateTime? FileDateTimeStamp { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? BlobFileId { get; set; }
        /// <summary>
        /// Locked, LockedByUserId and LockedTime are independent properties, so setting the flag
        /// does not fill in the user or the time.
        /// </summary>
        public bool Locked { get; set; }
        public int? LockedByUserId { get; set; }
        public DateTime? LockedTime { get; set; }

        public AuthorizationUser BeingEditedByUser { get; set; }
        public DocumentBlobFile BlobFile { get; set; }
        public AuthorizationUser ChangedByUser { get; set; }
        public AuthorizationUser CreatedByUser { get; set; }
        public AuthorizationUser LockedByUser { get; set; }
        public DocumentDocumentTemplate Template { get; set; }
        public ICollection<DocumentBlobDocumentActor> DocumentBlobDocumentActor { get; set; }
        public ICollection<DocumentBlobDocumentUserGroup> DocumentBlobDocumentUserGroup { get; set; }
        public ICollection<TaskTaskActor> TaskTaskActor { get; set; }
    }
}
