/*
 * Holds one price list row for a program type from StartDate, with integer Rehabilitation and Wage
 * values and audit fields.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramPriceList
    {
        public int PriceListId { get; set; }
        public int ProgramType { get; set; }
        public int Rehabilitation { get; set; }
        public DateTime StartDate { get; set; }
        public bool Suspended { get; set; }
        public int Wage { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Separate from the ProgramType id above; this class does not keep the two in step.
        /// </summary>
        public ProgramProgramType ProgramTypeNavigation { get; set; }
    }
}
