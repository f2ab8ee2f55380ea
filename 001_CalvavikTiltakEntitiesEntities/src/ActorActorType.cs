using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Actor type lookup that involved roles may be bound to.
    /// </summary>
    public class ActorActorType
    {
        public ActorActorType()
        {
            ProgramInvolvedRole = new HashSet<ProgramInvolvedRole>();
        }

        public int ActorTypeId { get; set; }

        public ICollection<ProgramInvolvedRole> ProgramInvolvedRole { get; set; }
    }
}
