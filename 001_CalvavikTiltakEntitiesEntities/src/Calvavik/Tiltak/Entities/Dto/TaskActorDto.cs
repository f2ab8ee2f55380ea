/*
 * Transfers one task assigned to an actor, with its completion state, audit stamps and batch data.
 * Related objects are nested, so one instance can carry the participant, the task and its
 * collection together.
 */
using System;

namespace Calvavik.Tiltak.Entities.Dto
{
    public class TaskActorDto
    {
        public int TaskActorId { get; set; }
        public int ActorId { get; set; }
        public string Comment { get; set; }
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
        public DateTime? DateBatchChange { get; set; }
        public int? BatchNo { get; set; }
        public bool? CcBatchPerformed { get; set; }
        /// <summary>
        /// Each override flag is paired with a free-text reason below. Nothing here ties a flag to
        /// its reason being filled.
        /// </summary>
        public bool ProcessOverride { get; set; }
        public bool NotApplicable { get; set; }
        public string ProcessOverrideReason { get; set; }
        public string NotApplicableReason { get; set; }
        public int RepeatCount { get; set; }
        /// <summary>
        /// Actor and TaskCollection are DTO types, while Task is the TaskTask entity itself, so
        /// serializing this object also walks that entity's own properties.
        /// </summary>
        public ParticipantDto Actor { get; set; }
        public Calvavik.Tiltak.Entities.Entities.TaskTask Task { get; set; }
        public TaskCollectionDto TaskCollection { get; set; }
    }

}
