/*
 * Links one department to one user group, and the two ids together form a single pairing.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class MainDepartmentUserGroup
    {
        public int DepartmentId { get; set; }
        public int UserGroupId { get; set; }

        public MainDepartment Department { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
