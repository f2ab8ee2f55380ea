/*
 * Names an additional contribution, with a Suspended flag and audit stamps, and lists the program
 * orders that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramAdditionalContribution
    {
        public int AdditionalContributionId { get; set; }
        public string AdditionalContribution { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Null on a new instance because no constructor fills it.
        /// </summary>
        public ICollection<ProgramProgramOrder> ProgramProgramOrder { get; set; }
    }
}
