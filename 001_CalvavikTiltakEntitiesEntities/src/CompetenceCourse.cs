/*
 * Describes a course: its name, code, cost, score, two integer length fields and an internal flag,
 * with audit fields. Competence entries and competence levels both refer to it, and the
 * constructor leaves those two collections null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class CompetenceCourse
    {
        public CompetenceCourse()
        {
        }

        public int CourseId { get; set; }
        public string Course { get; set; }
        public string Code { get; set; }
        public double? Cost { get; set; }
        /// <summary>
        /// Durability and Duration are plain nullable integers; no unit or relation between them is
        /// enforced in this class.
        /// </summary>
        public int? Durability { get; set; }
        public int? Duration { get; set; }
        public bool Internally { get; set; }
        public int? Score { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<CompetenceCompetence> CompetenceCompetence { get; set; }
        public ICollection<CompetenceCompetenceLevelCourse> CompetenceCompetenceLevelCourse { get; set; }
    }
}
