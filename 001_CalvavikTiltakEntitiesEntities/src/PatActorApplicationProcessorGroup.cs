/*
 * Groups application processors under a name with a Suspended flag and audit stamps. It can mark
 * one actor as the main processor, and it lists member actors and plan numbers.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class PatActorApplicationProcessorGroup
    {
        public int ApplicationProcessorGroupId { get; set; }
        public string Name { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// Nullable, so a group can have no main processor.
        /// </summary>
        public int? MainApplicationProcessorId { get; set; }

        public ActorActor MainApplicationProcessor { get; set; }
        public ICollection<ActorActor> ActorActor { get; set; }
        public ICollection<ProgramPlanNumber> ProgramPlanNumber { get; set; }
    }
}
