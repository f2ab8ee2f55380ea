/*
 * Links a document to an actor. Unlike the user-group link, it carries its own integer Id next to
 * the two linking ids, plus audit fields.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentBlobDocumentActor
    {
        public int BlobDocumentId { get; set; }
        public int ActorId { get; set; }
        public int Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ActorActor Actor { get; set; }
        public DocumentBlobDocument BlobDocument { get; set; }
    }
}
