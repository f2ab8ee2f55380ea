/*
 * Holds one team: a name, a Suspended flag, audit fields, an optional responsible employee and the
 * program orders that refer to it through TeamId.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramTeam
    {
        public ProgramTeam()
        {
        }

        public int TeamId { get; set; }
        public string Name { get; set; }
        public bool Suspended { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// Nullable and paired with RespEmployee1 below, so a team can exist with no responsible
        /// employee.
        /// </summary>
        public int? RespEmployee1Id { get; set; }

        public ActorActor RespEmployee1 { get; set; }
        /// <summary>
        /// Null after construction until assigned.
        /// </summary>
        public ICollection<ProgramProgramOrder> ProgramProgramOrder { get; set; }
    }
}
