/*
 * Holds raw file bytes with audit fields. Documents and templates both have a BlobFileId, so both
 * can refer to a file, and the constructor leaves both collections null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentBlobFile
    {
        public DocumentBlobFile()
        {
        }

        public int BlobFileId { get; set; }
        public byte[] File { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<DocumentBlobDocument> DocumentBlobDocument { get; set; }
        public ICollection<DocumentDocumentTemplate> DocumentDocumentTemplate { get; set; }
    }
}
