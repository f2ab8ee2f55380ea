/*
 * Links a job to a program order, with audit fields and its own Id next to the two linking ids.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class JobJobProgramOrder
    {
        public int JobId { get; set; }
        public int ProgramOrderId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// Kept apart from JobId and ProgramOrderId; nothing in this class stops two rows from
        /// holding the same pair.
        /// </summary>
        public int Id { get; set; }

        public JobJob Job { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
    }
}
