namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Links an actor's involvement in another actor to an involved role.
    /// </summary>
    public class ActorInvolvedInActor
    {
        public int InvolvedInActorId { get; set; }
        public int InvolvedRoleId { get; set; }

        public ProgramInvolvedRole InvolvedRole { get; set; }
    }
}
