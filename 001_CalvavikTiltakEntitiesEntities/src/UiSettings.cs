/*
 * Stores one named settings record with ten nullable slots each for ints, short texts, bools,
 * doubles and dates, plus two long texts. The meaning of each numbered slot depends on the Code,
 * not on this class. Any slot may be null, so readers must handle null values.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class UiSettings
    {
        public int SettingId { get; set; }
        /// <summary>
        /// Code is a plain string with no uniqueness enforced here, so lookups by code must decide
        /// what to do when none or several records match.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// The numbered slots are independent columns; for example, Int3 being set says nothing
        /// about Int1 or Int2.
        /// </summary>
        public int? Int1 { get; set; }
        public int? Int2 { get; set; }
        public int? Int3 { get; set; }
        public int? Int4 { get; set; }
        public int? Int5 { get; set; }
        public int? Int6 { get; set; }
        public int? Int7 { get; set; }
        public int? Int8 { get; set; }
        public int? Int9 { get; set; }
        public int? Int10 { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public string Text4 { get; set; }
        public string Text5 { get; set; }
        public string Text6 { get; set; }
        public string Text7 { get; set; }
        public string Text8 { get; set; }
        public string Text9 { get; set; }
        public string Text10 { get; set; }
        public bool? Bool1 { get; set; }
        public bool? Bool2 { get; set; }
        public bool? Bool3 { get; set; }
        public bool? Bool4 { get; set; }
        public bool? Bool5 { get; set; }
        public bool? Bool6 { get; set; }
        public bool? Bool7 { get; set; }
        public bool? Bool8 { get; set; }
        public bool? Bool9 { get; set; }
        public bool? Bool10 { get; set; }
        public double? Double1 { get; set; }
        public double? Double2 { get; set; }
        public double? Double3 { get; set; }
        public double? Double4 { get; set; }
        public double? Double5 { get; set; }
        public double? Double6 { get; set; }
        public double? Double7 { get; set; }
        public double? Double8 { get; set; }
        public double? Double9 { get; set; }
        public double? Double10 { get; set; }
        public System.DateTime? Date1 { get; set; }
        public System.DateTime? Date2 { get; set; }
        public System.DateTime? Date3 { get; set; }
        public System.DateTime? Date4 { get; set; }
        public System.DateTime? Date5 { get; set; }
        public System.DateTime? Date6 { get; set; }
        public System.DateTime? Date7 { get; set; }
        public System.DateTime? Date8 { get; set; }
        public System.DateTime? Date9 { get; set; }
        public System.DateTime? Date10 { get; set; }
        /// <summary>
        /// These audit stamps sit after the fifty value slots and before the long texts but are not
        /// part of the numbered sets.
        /// </summary>
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// The two long text fields are separate from Text1 to Text10 and are not numbered with
        /// them.
        /// </summary>
        public string LongText1 { get; set; }
        public string LongText2 { get; set; }
    }
}
