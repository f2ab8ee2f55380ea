/*
 * Puts one user in one user group; each row holds the pair of ids and the two references.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserUserGroup
    {
        public int UserId { get; set; }
        public int UserGroupId { get; set; }

        public AuthorizationUser User { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
