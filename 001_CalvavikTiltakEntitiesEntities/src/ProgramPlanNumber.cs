/*
 * Holds one plan number: a double Number tied to a program type and an optional processor group,
 * valid from Start to an optional End, with audit fields.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramPlanNumber
    {
        public int PlanNumberId { get; set; }
        public int? ApplicationProcessorGroupId { get; set; }
        public string CommitmentNumber { get; set; }
        /// <summary>
        /// End is nullable while Start is not, so a new instance has Start at DateTime.MinValue and
        /// End at null until both are set.
        /// </summary>
        public DateTime? End { get; set; }
        public double Number { get; set; }
        public int ProgramType { get; set; }
        public DateTime Start { get; set; }
        public bool Suspended { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public PatActorApplicationProcessorGroup ApplicationProcessorGroup { get; set; }
        /// <summary>
        /// ProgramType above holds the id, and this holds the related object; setting one does not
        /// change the other.
        /// </summary>
        public ProgramProgramType ProgramTypeNavigation { get; set; }
    }
}
