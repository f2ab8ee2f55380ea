/*
 * Holds one placing type as plain data: a name, flags, audit fields and the ProgramExternalPlacing
 * records that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramPlacingType
    {
        public ProgramPlacingType()
        {
        }

        public int PlacingTypeId { get; set; }
        public string Name { get; set; }
        public bool AddToToDoList { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public bool NavReportHospitation { get; set; }

        /// <summary>
        /// The empty constructor does not create this collection, so it stays null until assigned
        /// and must be checked before adding or iterating.
        /// </summary>
        public ICollection<ProgramExternalPlacing> ProgramExternalPlacing { get; set; }
    }
}
