/*
 * Links one page object to one user group; its shape matches the read-only variant exactly, so
 * only the class tells the two apart.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserGroupPageObjectHidden
    {
        public int UserGroupId { get; set; }
        public int PageObjectId { get; set; }

        public UiPageObject PageObject { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
