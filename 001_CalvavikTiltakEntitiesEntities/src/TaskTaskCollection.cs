/*
 * Defines a task collection together with its assigned task actors and two link tables. The link
 * tables join it many-to-many to program types and to tasks.
 */
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class TaskTaskCollection
    {
        /// <summary>
        /// Leaves all three collections null; they must be assigned or loaded before being
        /// enumerated.
        /// </summary>
        public TaskTaskCollection()
        {
        }

        public int TaskCollectionId { get; set; }
        public bool Suspended { get; set; }
        public string TaskCollection { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public bool AutoGenerateBatch { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// TaskTaskActor rows point back here by TaskCollectionId, and TaskTaskCollectionTask and
        /// TaskTaskCollectionProgramType pair this id with a task or program type id.
        /// </summary>
        public ICollection<TaskTaskActor> TaskTaskActor { get; set; }
        public ICollection<TaskTaskCollectionProgramType> TaskTaskCollectionProgramType { get; set; }
        public ICollection<TaskTaskCollectionTask> TaskTaskCollectionTask { get; set; }
    }
}
