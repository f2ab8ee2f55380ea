/*
 * Describes an addition with a caption, a Suspended flag and audit stamps. It can be classed by an
 * addition type and lists the program orders that use it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramAddition
    {
        public int AdditionId { get; set; }
        public string Caption { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// Nullable, so an addition can be left untyped.
        /// </summary>
        public int? AdditionTypeId { get; set; }

        public ProgramAdditionType AdditionType { get; set; }
        public ICollection<ProgramProgramOrderAddition> ProgramProgramOrderAddition { get; set; }
    }
}
