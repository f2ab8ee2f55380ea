/*
 * Holds an enterprise's code, name, company count and licence key, with no references to other
 * entities.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class MainEnterprise
    {
        public int EnterpriseId { get; set; }
        public string EnterpriseCode { get; set; }
        public string EnterpriseName { get; set; }
        public int NoOfCompanies { get; set; }
        public string EnterpriseLicenceKey { get; set; }
    }
}
