/*
 * Defines one menu entry with a code, caption and optional position, and lists the user group menu
 * rows that refer to it.
 */
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class UiMenu
    {
        public UiMenu()
        {
        }

        public int MenuId { get; set; }
        public string MenuCode { get; set; }
        /// <summary>
        /// ParentObject, PageId and SortOrder are plain nullable values with no reference
        /// properties here, so nothing in this class checks or loads the parent or the page.
        /// </summary>
        public int? ParentObject { get; set; }
        public int? PageId { get; set; }
        public int? SortOrder { get; set; }
        public string Caption { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<AuthorizationUserGroupMenu> AuthorizationUserGroupMenu { get; set; }
    }
}
