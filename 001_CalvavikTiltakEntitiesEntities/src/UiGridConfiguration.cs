/*
 * Saves a grid layout for one page object, either for one user or with no user, with one layout
 * markable as default.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class UiGridConfiguration
    {
        public int GridConfigurationId { get; set; }
        public int PageObjectId { get; set; }
        /// <summary>
        /// UserId is nullable, so a configuration can exist with no owning user.
        /// </summary>
        public int? UserId { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>
        /// The layout is kept as a raw byte array, and its format is not interpreted here.
        /// </summary>
        public byte[] ConfigurationData { get; set; }
        public string Description { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public UiPageObject PageObject { get; set; }
        public AuthorizationUser User { get; set; }
    }
}
