/*
 * Joins a user group to a report, keeping both ids and both referenced records.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserGroupReport
    {
        public int UserGroupId { get; set; }
        public int ReportId { get; set; }

        public ReportsReport Report { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
