/*
 * Shares a document with a user group, holding the two ids and both referenced records.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentBlobDocumentUserGroup
    {
        public int BlobDocumentId { get; set; }
        public int UserGroupId { get; set; }

        public DocumentBlobDocument BlobDocument { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
