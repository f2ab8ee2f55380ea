/*
 * Lookup row for a competence type with a Suspended flag and audit fields. Both competence entries
 * and position links refer to it, and its empty constructor leaves both collections null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class CompetenceCompetenceType
    {
        public CompetenceCompetenceType()
        {
        }

        public int CompetenceTypeId { get; set; }
        public string CompetenceType { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<CompetenceCompetence> CompetenceCompetence { get; set; }
        public ICollection<PositionPositionCompetenceType> PositionPositionCompetenceType { get; set; }
    }
}
