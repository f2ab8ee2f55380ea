/*
 * Joins one user group to one menu by their ids, with a reference to each record.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserGroupMenu
    {
        public int UserGroupId { get; set; }
        public int MenuId { get; set; }

        public UiMenu Menu { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
