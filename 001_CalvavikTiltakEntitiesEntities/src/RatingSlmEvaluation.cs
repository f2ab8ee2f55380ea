/*
 * Holds one evaluation of a single Slm skill: an optional int rating, comment, performer, date,
 * actor, program type and program order, audit fields and references for each id.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class RatingSlmEvaluation
    {
        public int SlmEvaluationId { get; set; }
        /// <summary>
        /// Every id here is nullable, even ActorId, unlike RatingLanguageTest, where ActorId and
        /// PerformedBy are required ints.
        /// </summary>
        public int? PerformedBy { get; set; }
        public DateTime? PerformedDate { get; set; }
        public string Comment { get; set; }
        public int? ActorId { get; set; }
        /// <summary>
        /// An int? with no range kept by this class.
        /// </summary>
        public int? Rating { get; set; }
        public int? ProgramTypeId { get; set; }
        public int? SlmSkillId { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? ProgramOrderId { get; set; }

        public ActorActor Actor { get; set; }
        public AuthorizationUser PerformedByNavigation { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
        public ProgramProgramType ProgramType { get; set; }
        public RatingSlmSkill SlmSkill { get; set; }
    }
}
