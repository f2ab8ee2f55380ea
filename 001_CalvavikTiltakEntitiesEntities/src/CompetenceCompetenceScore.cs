/*
 * Lookup row for a competence score with a name, a Suspended flag and audit fields. The empty
 * constructor leaves the CompetenceCompetence back-collection null, so it must be assigned before
 * use.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class CompetenceCompetenceScore
    {
        public CompetenceCompetenceScore()
        {
        }

        public int CompetenceScoreId { get; set; }
        public string CompetenceScore { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<CompetenceCompetence> CompetenceCompetence { get; set; }
    }
}
