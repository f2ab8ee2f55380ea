namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Industry lookup for companies.
    /// </summary>
    public class ActorIndustry
    {
        public int IndustryId { get; set; }
        public string IndustryName { get; set; }
        public bool Suspended { get; set; }
    }
}
