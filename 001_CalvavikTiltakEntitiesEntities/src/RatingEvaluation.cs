/*
 * Holds one evaluation of an actor: free-text values for work tempo, health, job performance,
 * collaboration, independence and stability, an optional date, who performed it and audit fields.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class RatingEvaluation
    {
        public int EvaluationId { get; set; }
        public string WorkTempo { get; set; }
        public DateTime? EvalutationDate { get; set; }
        public string Health { get; set; }
        public string JobPerformance { get; set; }
        /// <summary>
        /// A bare int with no reference property here, unlike RatingLanguageTest, which pairs
        /// PerformedBy with an AuthorizationUser.
        /// </summary>
        public int PerformedBy { get; set; }
        public int ActorId { get; set; }
        public string Collaboration { get; set; }
        public string Independence { get; set; }
        public string Stability { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Paired with ActorId, a non-nullable int, so every evaluation carries an actor id.
        /// </summary>
        public ActorActor Actor { get; set; }
    }
}
