namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Join row between actor groups and user groups.
    /// </summary>
    public class ActorActorGroupUserGroup
    {
        public int ActorGroupId { get; set; }
        public int UserGroupId { get; set; }

        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
