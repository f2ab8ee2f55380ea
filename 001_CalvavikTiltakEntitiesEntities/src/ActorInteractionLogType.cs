namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Type lookup for company event log entries.
    /// </summary>
    public class ActorInteractionLogType
    {
        public int InteractionLogTypeId { get; set; }
        public string InteractionLogType { get; set; }
    }
}
