namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Company type lookup.
    /// </summary>
    public class ActorCompanyType
    {
        public int CompanyTypeId { get; set; }
        public string Name { get; set; }
    }
}
