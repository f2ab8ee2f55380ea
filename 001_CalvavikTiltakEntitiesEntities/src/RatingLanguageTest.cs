/*
 * Holds one language test result for an actor: who performed it and when, a rating id, optional
 * program type and program order ids, and audit fields, with references for each id.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class RatingLanguageTest
    {
        public int LanguageTestId { get; set; }
        /// <summary>
        /// Paired with PerformedByNavigation, an AuthorizationUser, so it holds a user id, not an
        /// actor id.
        /// </summary>
        public int PerformedBy { get; set; }
        public DateTime PerformedDate { get; set; }
        public int LanguageTestRatingId { get; set; }
        public int ActorId { get; set; }
        /// <summary>
        /// ProgramTypeId and ProgramOrderId are both optional and set independently, so a test may
        /// name a type without an order or the other way round.
        /// </summary>
        public int? ProgramTypeId { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? ProgramOrderId { get; set; }

        public ActorActor Actor { get; set; }
        public RatingLanguageTestRating LanguageTestRating { get; set; }
        public AuthorizationUser PerformedByNavigation { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
        public ProgramProgramType ProgramType { get; set; }
    }
}
