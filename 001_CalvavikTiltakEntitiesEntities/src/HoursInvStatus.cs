/*
 * Lookup row for an invoice status, with an external status string, a Suspended flag and audit
 * fields; its HoursHours collection starts null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class HoursInvStatus
    {
        public HoursInvStatus()
        {
        }

        public int InvStatusId { get; set; }
        public string Name { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public string ExternalStatus { get; set; }
        public bool Suspended { get; set; }

        public ICollection<HoursHours> HoursHours { get; set; }
    }
}
