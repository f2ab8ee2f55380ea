/*
 * Names a position, with a Suspended flag and audit stamps, and lists its links to competence
 * types.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class PositionPosition
    {
        public int PositionId { get; set; }
        public string Position { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Each element is one pairing of a position with a competence, so the competences for a
        /// position are reached through this link type.
        /// </summary>
        public ICollection<PositionPositionCompetenceType> PositionPositionCompetenceType { get; set; }
    }
}
