using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// One entry in a company's event log, optionally with a follow-up to-do.
    /// </summary>
    public class ActorInteractionLog
    {
        public int InteractionLogId { get; set; }
        public string Description { get; set; }
        public int? CompanyId { get; set; }
        public int? ContactId { get; set; }
        public int? ParticipantId { get; set; }
        public int? PerformedByActorId { get; set; }
        public int? InteractionLogTypeId { get; set; }
        /// <summary>
        /// Not nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime PerformedDate { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ChangedDate { get; set; }
        public DateTime? FollowUpDate { get; set; }
        public int? ToDoId { get; set; }

        public ActorActor Contact { get; set; }
        public ActorInteractionLogType InteractionLogType { get; set; }
        public ActorActor Participant { get; set; }
        public ActorActor PerformedByActor { get; set; }
        public ToDoToDo ToDo { get; set; }
    }
}
