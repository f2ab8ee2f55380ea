/*
 * Mirrors the scalar properties of TaskTaskCollection one for one, without its three related
 * collections.
 */
using System;

namespace Calvavik.Tiltak.Entities.Dto
{
    public class TaskCollectionDto
    {
        public int TaskCollectionId { get; set; }
        public bool Suspended { get; set; }
        public string TaskCollection { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public bool AutoGenerateBatch { get; set; }
        public string Description { get; set; }

    }
}
