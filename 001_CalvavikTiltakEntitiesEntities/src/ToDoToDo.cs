/*
 * Stores a to-do item that belongs to a user and can also concern an actor, with scheduling,
 * reminder and completion fields plus audit stamps.
 */
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ToDoToDo
    {
        public ToDoToDo()
        {
        }

        public int ToDoId { get; set; }
        /// <summary>
        /// UserId is required, while ActorId is nullable, so an item need not concern any actor.
        /// </summary>
        public int UserId { get; set; }
        public int? ActorId { get; set; }
        public int? AlarmStart { get; set; }
        /// <summary>
        /// Done and DoneDateTime are separate, so nothing here keeps the timestamp in step with the
        /// flag.
        /// </summary>
        public bool Done { get; set; }
        public System.DateTime? DoneDateTime { get; set; }
        public int? Priority { get; set; }
        public string Title { get; set; }
        public System.DateTime? ToDoDateTime { get; set; }
        public bool WantReminder { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// The two references match UserId and ActorId. The constructor creates neither collection,
        /// so both stay null until set.
        /// </summary>
        public ActorActor Actor { get; set; }
        public AuthorizationUser User { get; set; }
        public ICollection<ActorInteractionLog> ActorInteractionLog { get; set; }
        public ICollection<ProgramProgramOrderToDo> ProgramProgramOrderToDo { get; set; }
    }
}
