/*
 * Stores one variable under a code with five int and five text slots, optionally tied to a page.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class UiVariable
    {
        public int VariableId { get; set; }
        public string VariableCode { get; set; }
        /// <summary>
        /// Slots are read by position, and the code decides what each one means.
        /// </summary>
        public int? IntValue1 { get; set; }
        public int? IntValue2 { get; set; }
        public int? IntValue3 { get; set; }
        public int? IntValue4 { get; set; }
        public int? IntValue5 { get; set; }
        public string TxtValue1 { get; set; }
        public string TxtValue2 { get; set; }
        public string TxtValue3 { get; set; }
        public string TxtValue4 { get; set; }
        public string TxtValue5 { get; set; }
        /// <summary>
        /// PageId is nullable, so a variable can apply without a page, and Page is then null.
        /// </summary>
        public int? PageId { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public UiPage Page { get; set; }
    }
}
