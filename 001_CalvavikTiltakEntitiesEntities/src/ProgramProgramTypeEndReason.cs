/*
 * Links a program type to an end reason through their ids, with its own Id, audit fields and
 * references to both sides.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramProgramTypeEndReason
    {
        /// <summary>
        /// This key is separate from the pair, so this class does not stop one type and reason pair
        /// from being stored twice.
        /// </summary>
        public int Id { get; set; }
        public int ProgramTypeId { get; set; }
        public int EndReasonId { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ProgramEndReason EndReason { get; set; }
        public ProgramProgramType ProgramType { get; set; }
    }
}
