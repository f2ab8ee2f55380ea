/*
 * Describes one internal placing within a program order: an optional field of work, department,
 * involved employees and position fraction over an optional date range. It also holds audit stamps
 * and Cc fields for durations, a last-of-department flag and an active flag.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramInternalPlacing
    {
        public int InternalPlacingId { get; set; }
        public int ProgramOrderId { get; set; }
        public int? FieldOfWorkId { get; set; }
        /// <summary>
        /// Both dates are nullable here, unlike those in ProgramExternalPlacing, so a placing can
        /// be undated or open-ended.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? DepartmentId { get; set; }
        public int? InvolvedEmployee1Id { get; set; }
        public int? InvolvedEmployee2Id { get; set; }
        public double? PositionFraction { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? CcDurationDays { get; set; }
        public decimal? CcDurationWeeks { get; set; }
        public int? CcStartToEndDurationDays { get; set; }
        public decimal? CcStartToEndDurationWeeks { get; set; }
        public bool? CcLastOfDepartmentTransactions { get; set; }
        /// <summary>
        /// The only non-nullable Cc field here, and it defaults to false.
        /// </summary>
        public bool CcActiveNow { get; set; }

        public MainDepartment Department { get; set; }
        public ProgramFieldOfWork FieldOfWork { get; set; }
        public ActorActor InvolvedEmployee1 { get; set; }
        public ActorActor InvolvedEmployee2 { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
    }
}
