/*
 * Describes an involvement role with a caption, an AddToTodoList flag, an optional actor and actor
 * type, a Suspended flag and audit stamps, and lists the actor involvements and tasks that use the
 * role.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramInvolvedRole
    {
        public int InvolvedRoleId { get; set; }
        public bool AddToTodoList { get; set; }
        public int? ActorId { get; set; }
        public string InvolvedRoleCaption { get; set; }
        public int? ActorTypeId { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ActorActor Actor { get; set; }
        public ActorActorType ActorType { get; set; }
        public ICollection<ActorInvolvedInActor> ActorInvolvedInActor { get; set; }
        public ICollection<TaskTask> TaskTask { get; set; }
    }
}
