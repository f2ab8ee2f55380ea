namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Deployment status lookup for companies.
    /// </summary>
    public class ActorDeploymentStatus
    {
        public int DeploymentStatusId { get; set; }
        public string DeploymentStatus { get; set; }
        public bool Suspended { get; set; }
    }
}
