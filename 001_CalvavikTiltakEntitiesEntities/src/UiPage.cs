/*
 * Describes one application page by code, path and caption, and groups everything tied to it by
 * PageId: group access rows, activity logs, tasks, column properties, page objects and variables.
 */
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class UiPage
    {
        public UiPage()
        {
        }

        public int PageId { get; set; }
        public string PageCode { get; set; }
        public string Path { get; set; }
        public string Caption { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// All six collections start null, because the constructor does not create them.
        /// </summary>
        public ICollection<AuthorizationUserGroupPage> AuthorizationUserGroupPage { get; set; }
        public ICollection<LoggingActivityLog> LoggingActivityLog { get; set; }
        public ICollection<TaskTask> TaskTask { get; set; }
        public ICollection<UiColumnProperty> UiColumnProperty { get; set; }
        public ICollection<UiPageObject> UiPageObject { get; set; }
        public ICollection<UiVariable> UiVariable { get; set; }
    }
}
