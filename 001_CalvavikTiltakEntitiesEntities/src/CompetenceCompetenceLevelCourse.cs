/*
 * Joins a competence level to a course by id; CompetenceCourse and CompetenceCompetenceLevel each
 * keep the reverse collection.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class CompetenceCompetenceLevelCourse
    {
        public int CompetenceLevelId { get; set; }
        public int CourseId { get; set; }

        public CompetenceCompetenceLevel CompetenceLevel { get; set; }
        public CompetenceCourse Course { get; set; }
    }
}
