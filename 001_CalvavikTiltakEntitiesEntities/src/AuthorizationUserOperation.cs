/*
 * Grants an operation directly to one user, alongside the group-level grants in
 * AuthorizationUserGroupOperation.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserOperation
    {
        public int UserId { get; set; }
        public int OperationId { get; set; }

        public AuthorizationOperation Operation { get; set; }
        public AuthorizationUser User { get; set; }
    }
}
