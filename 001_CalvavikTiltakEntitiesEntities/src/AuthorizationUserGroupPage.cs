/*
 * Joins a user group to a UI page by id, holding both ids and both references.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserGroupPage
    {
        public int UserGroupId { get; set; }
        public int PageId { get; set; }

        public UiPage Page { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
