/*
 * Describes a user group by code and name, with audit fields. It gathers the join rows that grant
 * the group menus, operations, pages, reports, hidden or read-only page objects, documents,
 * template categories and departments. A group's permissions are spread over these separate join
 * collections instead of being held in one list.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserGroup
    {
        /// <summary>
        /// Leaves all collection properties null, so one must be assigned before rows are added to
        /// it.
        /// </summary>
        public AuthorizationUserGroup()
        {
        }

        public int UserGroupId { get; set; }
        public string UserGroupCode { get; set; }
        public string UserGroupName { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<ActorActorGroupUserGroup> ActorActorGroupUserGroup { get; set; }
        public ICollection<AuthorizationUserGroupMenu> AuthorizationUserGroupMenu { get; set; }
        public ICollection<AuthorizationUserGroupOperation> AuthorizationUserGroupOperation { get; set; }
        public ICollection<AuthorizationUserGroupPage> AuthorizationUserGroupPage { get; set; }
        public ICollection<AuthorizationUserGroupPageObjectHidden> AuthorizationUserGroupPageObjectHidden { get; set; }
        public ICollection<AuthorizationUserGroupPageObjectReadOnly> AuthorizationUserGroupPageObjectReadOnly { get; set; }
        public ICollection<AuthorizationUserGroupReport> AuthorizationUserGroupReport { get; set; }
        /// <summary>
        /// Holds membership rows; the same join type sits on AuthorizationUser, so a link can be
        /// reached from either side.
        /// </summary>
        public ICollection<AuthorizationUserUserGroup> AuthorizationUserUserGroup { get; set; }
        public ICollection<DocumentBlobDocumentUserGroup> DocumentBlobDocumentUserGroup { get; set; }
        public ICollection<DocumentTemplateCategoryUserGroup> DocumentTemplateCategoryUserGroup { get; set; }
        public ICollection<MainDepartmentUserGroup> MainDepartmentUserGroup { get; set; }
    }
}
