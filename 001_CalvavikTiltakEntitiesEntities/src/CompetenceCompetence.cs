/*
 * Records one competence entry for an actor: type, course, education place and type, three level
 * references, a score, cost, elapsed time, a date range and several flags. The integer level and
 * score columns each pair with a reference to a lookup class. These are plain auto-properties, so
 * an id and its reference can drift apart when only one of them is set.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class CompetenceCompetence
    {
        public int CompetenceId { get; set; }
        public string Comment { get; set; }
        public int? CompetenceTypeId { get; set; }
        public double? Cost { get; set; }
        public int? CourseId { get; set; }
        /// <summary>
        /// DesiredLevel, NowLevel and StartLevel all refer to CompetenceCompetenceLevel, which
        /// keeps a separate back-collection for each of the three.
        /// </summary>
        public int? DesiredLevel { get; set; }
        public int? EducationPlaceId { get; set; }
        public int? EducationTypeId { get; set; }
        public double? ElapsedTime { get; set; }
        public DateTime? Expires { get; set; }
        public bool Former { get; set; }
        public DateTime? FromDate { get; set; }
        public bool Gap { get; set; }
        public bool Internally { get; set; }
        public int? NowLevel { get; set; }
        /// <summary>
        /// Non-nullable, unlike every other id reference in this class, so each entry must carry an
        /// actor.
        /// </summary>
        public int ActorId { get; set; }
        public bool Registered { get; set; }
        public int? Score { get; set; }
        public int? StartLevel { get; set; }
        public DateTime? ToDate { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// Points to a second ActorActor, separate from Actor, so one entry can name two different
        /// actors.
        /// </summary>
        public int? RespEmployeeId { get; set; }

        public ActorActor Actor { get; set; }
        public CompetenceCompetenceType CompetenceType { get; set; }
        public CompetenceCourse Course { get; set; }
        public CompetenceCompetenceLevel DesiredLevelNavigation { get; set; }
        public CompetenceEducationPlace EducationPlace { get; set; }
        public CompetenceEducationType EducationType { get; set; }
        public CompetenceCompetenceLevel NowLevelNavigation { get; set; }
        public ActorActor RespEmployee { get; set; }
        public CompetenceCompetenceScore ScoreNavigation { get; set; }
        public CompetenceCompetenceLevel StartLevelNavigation { get; set; }
    }
}
