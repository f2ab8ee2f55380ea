/*
 * Describes one external placing within a program order: where and with which contacts it is made,
 * its type, its dates, the involved employees, position fraction, salary and deductible. It also
 * holds audit stamps and Cc fields for durations, ordering flags and an active flag.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramExternalPlacing
    {
        public int ExternalPlacingId { get; set; }
        /// <summary>
        /// ProgramOrderId and PlacingTypeId are non-nullable, so each placing belongs to one order
        /// and has one type, while the actor and contacts are optional.
        /// </summary>
        public int ProgramOrderId { get; set; }
        public int? PlacedAtActorId { get; set; }
        public int? PlacedAtContact1Id { get; set; }
        public int? PlacedAtContact2Id { get; set; }
        public int PlacingTypeId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int? InvolvedEmployee1Id { get; set; }
        public int? InvolvedEmployee2Id { get; set; }
        public double? PositionFraction { get; set; }
        public double? Salary { get; set; }
        public double Deductible { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public bool? CcFirstOfPlacingType { get; set; }
        public bool? CcLastOfPlacingType { get; set; }
        /// <summary>
        /// Durations are stored as whole days in int and as weeks in decimal, so the week figures
        /// can hold fractions.
        /// </summary>
        public int? CcDurationDays { get; set; }
        public decimal? CcDurationWeeks { get; set; }
        public int? CcStartToEndDurationDays { get; set; }
        public decimal? CcStartToEndDurationWeeks { get; set; }
        public int? CcDaysToExternalPlacingStart { get; set; }
        /// <summary>
        /// Unlike the other Cc fields, CcActiveNow is non-nullable and defaults to false.
        /// </summary>
        public bool CcActiveNow { get; set; }

        public ActorActor InvolvedEmployee1 { get; set; }
        public ActorActor InvolvedEmployee2 { get; set; }
        public ActorActor PlacedAtActor { get; set; }
        public ActorActor PlacedAtContact1 { get; set; }
        public ActorActor PlacedAtContact2 { get; set; }
        public ProgramPlacingType PlacingType { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
    }
}
