/*
 * Names an external end reason with an optional Priority, a Suspended flag and audit stamps, and
 * lists the end reasons mapped to it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramExternalEndReason
    {
        public int ExternalEndReasonId { get; set; }
        public string ExternalEndReason { get; set; }
        /// <summary>
        /// Nullable, so a reason can carry no priority.
        /// </summary>
        public int? Priority { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<ProgramEndReason> ProgramEndReason { get; set; }
    }
}
