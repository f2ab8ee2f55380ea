/*
 * Lookup row naming a type of education, with a Suspended flag and audit fields. Only competence
 * entries point back to it, and that collection starts null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class CompetenceEducationType
    {
        public CompetenceEducationType()
        {
        }

        public int EducationTypeId { get; set; }
        public string EducationType { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<CompetenceCompetence> CompetenceCompetence { get; set; }
    }
}
