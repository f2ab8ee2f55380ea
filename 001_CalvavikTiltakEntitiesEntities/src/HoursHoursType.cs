/*
 * Lookup row for an hours type, with an external type string, a Suspended flag and audit fields;
 * its HoursHours collection starts null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class HoursHoursType
    {
        public HoursHoursType()
        {
        }

        public int HoursTypeId { get; set; }
        public string HoursType { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public string ExternalType { get; set; }

        public ICollection<HoursHours> HoursHours { get; set; }
    }
}
