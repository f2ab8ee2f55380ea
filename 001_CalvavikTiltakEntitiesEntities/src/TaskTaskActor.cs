/*
 * Holds one task given to one actor: the task id, an optional collection and program order, a
 * deadline, the assigned user, whether and by whom it was performed, an attached document, batch
 * fields, override and not-applicable flags with reasons, and a repeat count.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class TaskTaskActor
    {
        public int TaskActorId { get; set; }
        public int ActorId { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Performed is a plain bool, while PerformedBy and PerformedDate are nullable; nothing
        /// here ties them, so Performed can be true with no date.
        /// </summary>
        public bool Performed { get; set; }
        public int? PerformedBy { get; set; }
        public DateTime? PerformedDate { get; set; }
        public int TaskId { get; set; }
        public int? TaskCollectionId { get; set; }
        public DateTime? Deadline { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? ProgramOrderId { get; set; }
        public int? AssignedToUserId { get; set; }
        public int? BlobDocumentId { get; set; }
        /// <summary>
        /// DateBatchChange, BatchNo and CcBatchPerformed are all nullable and set independently.
        /// </summary>
        public DateTime? DateBatchChange { get; set; }
        public int? BatchNo { get; set; }
        public bool? CcBatchPerformed { get; set; }
        /// <summary>
        /// Each flag has its own reason string, and nothing here clears a reason when its flag is
        /// false.
        /// </summary>
        public bool ProcessOverride { get; set; }
        public bool NotApplicable { get; set; }
        public string ProcessOverrideReason { get; set; }
        public string NotApplicableReason { get; set; }
        /// <summary>
        /// A non-nullable int, so a new row starts at 0.
        /// </summary>
        public int RepeatCount { get; set; }

        public ActorActor Actor { get; set; }
        public AuthorizationUser AssignedToUser { get; set; }
        public DocumentBlobDocument BlobDocument { get; set; }

        public AuthorizationUser PerformedByNavigation { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
        public TaskTask Task { get; set; }
        public TaskTaskCollection TaskCollection { get; set; }
        public TaskTaskActor()
        {
        }
    }
}
