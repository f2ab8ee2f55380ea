/*
 * Holds one program group with a name, a Suspended flag and audit fields, plus the program types
 * that point to it through their ProgramGroup id.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramProgramGroup
    {
        public ProgramProgramGroup()
        {
        }

        public int ProgramGroupId { get; set; }
        public string ProgramGroup { get; set; }
        public bool Suspended { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Null until assigned; the empty constructor does not create it.
        /// </summary>
        public ICollection<ProgramProgramType> ProgramProgramType { get; set; }
    }
}
