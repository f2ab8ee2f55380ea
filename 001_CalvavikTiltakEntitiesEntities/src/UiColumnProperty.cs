/*
 * Configures one column of an entity on a page: caption, required flags and a default value that
 * can be held in one of several typed fields.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class UiColumnProperty
    {
        public int ColumnPropertyId { get; set; }
        public string ColumnName { get; set; }
        public string EntityName { get; set; }
        public string Caption { get; set; }
        public int PageId { get; set; }
        public int PageStatus { get; set; }
        /// <summary>
        /// Required and SystemRequired are two independent flags on the same column.
        /// </summary>
        public bool Required { get; set; }
        public bool SystemRequired { get; set; }
        /// <summary>
        /// The default is stored in whichever typed field suits the column: string, int, double,
        /// bool or entity name. DefaultValueFixed is a separate flag alongside them.
        /// </summary>
        public string DefaultValueString { get; set; }
        public int? DefaultValueInt { get; set; }
        public double? DefaultValueDouble { get; set; }
        public bool? DefaultValueBool { get; set; }
        public string DefaultValueEntity { get; set; }
        public bool DefaultValueFixed { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public UiPage Page { get; set; }
    }
}
