/*
 * Has the same two ids and references as AuthorizationUserGroupPageObjectHidden; only the class
 * itself marks this link as read-only.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserGroupPageObjectReadOnly
    {
        public int UserGroupId { get; set; }
        public int PageObjectId { get; set; }

        public UiPageObject PageObject { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
