/*
 * Holds one named assignment option with audit fields and the tasks that use it through
 * AssignToRespId.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class TaskAssignToResp
    {
        public TaskAssignToResp()
        {
        }

        public int AssignToRespId { get; set; }
        public string Name { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Null after construction until assigned.
        /// </summary>
        public ICollection<TaskTask> TaskTask { get; set; }
    }
}
