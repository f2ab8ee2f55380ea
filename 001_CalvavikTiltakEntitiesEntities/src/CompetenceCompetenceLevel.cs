/*
 * Lookup row for a competence level: its name text, a Suspended flag and audit fields. Competence
 * entries point at a level in three roles. The class therefore keeps a separate collection for the
 * desired, current and starting role, plus the courses linked to the level.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class CompetenceCompetenceLevel
    {
        /// <summary>
        /// Unlike most classes here, fills every collection with an empty HashSet, so callers can
        /// add without a null check. These classes do not override equality, so adding the same
        /// object twice keeps one copy, while two separate objects with equal ids are both kept.
        /// </summary>
        public CompetenceCompetenceLevel()
        {
            CompetenceCompetenceDesiredLevelNavigation = new HashSet<CompetenceCompetence>();
            CompetenceCompetenceLevelCourse = new HashSet<CompetenceCompetenceLevelCourse>();
            CompetenceCompetenceNowLevelNavigation = new HashSet<CompetenceCompetence>();
            CompetenceCompetenceStartLevelNavigation = new HashSet<CompetenceCompetence>();
        }

        public int CompetenceLevelId { get; set; }
        public string CompetenceLevel { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<CompetenceCompetence> CompetenceCompetenceDesiredLevelNavigation { get; set; }
        public ICollection<CompetenceCompetenceLevelCourse> CompetenceCompetenceLevelCourse { get; set; }
        public ICollection<CompetenceCompetence> CompetenceCompetenceNowLevelNavigation { get; set; }
        public ICollection<CompetenceCompetence> CompetenceCompetenceStartLevelNavigation { get; set; }
    }
}
