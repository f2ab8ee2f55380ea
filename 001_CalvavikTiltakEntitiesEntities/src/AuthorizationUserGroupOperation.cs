/*
 * Grants an operation to a user group: one row for each pair of ids, with the reference for each
 * id.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserGroupOperation
    {
        public int OperationId { get; set; }
        public int UserGroupId { get; set; }

        public AuthorizationOperation Operation { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
