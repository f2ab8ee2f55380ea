/*
 * Holds one program order for an actor: program type, dates from application to end, absence and
 * disability fractions, outcome ids, employment details and a block of Cc-prefixed values.
 * ProgramOrderId, ActorId, ProgramTypeId and PositionFractionAtStart are the only non-nullable
 * scalars, so a partly filled order can be held. Each other id field pairs with a reference
 * property of the related type, and the collections at the end list the records that point back at
 * this order. The empty constructor leaves every reference and collection null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramProgramOrder
    {
        public ProgramProgramOrder()
        {
        }

        public int ProgramOrderId { get; set; }
        public int? ApplicationProcessorId { get; set; }
        public int? ApplicationContactId { get; set; }
        /// <summary>
        /// ActorId cannot be null; a new instance holds 0 until it is set.
        /// </summary>
        public int ActorId { get; set; }
        /// <summary>
        /// Pairs with the ProgramType reference below, which here is a ProgramProgramType object
        /// rather than a string.
        /// </summary>
        public int ProgramTypeId { get; set; }
        public string CommitmentNumber { get; set; }
        /// <summary>
        /// The class keeps no rule among these four dates; each may be null or set on its own, so a
        /// StartDate later than EndDate is not blocked here.
        /// </summary>
        public DateTime? ApplicationDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? PlannedEndDate { get; set; }
        /// <summary>
        /// The three fractions are double? with no range kept by this class, so whatever value is
        /// assigned is stored as given.
        /// </summary>
        public double? DisabilityFraction { get; set; }
        public double? AbsenceAtStart { get; set; }
        public double? AbsenceAtEnd { get; set; }
        public string CommentEndReason { get; set; }
        public string CommentObjective { get; set; }
        public string Order { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// These nullable ids each pair with a reference property below; the class does not keep an
        /// id and its reference in step.
        /// </summary>
        public int? AdditionalContributionId { get; set; }
        public int? ContinuousSickLeaveId { get; set; }
        public int? WorkPreventionId { get; set; }
        public int? ProfessionId { get; set; }
        public int? ObjectiveAchievedId { get; set; }
        public int? EmployedInId { get; set; }
        public int? EmployedById { get; set; }
        public int? EndReasonId { get; set; }
        /// <summary>
        /// These are three-state flags: null is distinct from false, so readers must handle the
        /// unset case.
        /// </summary>
        public bool? OfferedVocationalCertificate { get; set; }
        public bool? ReadyForProvide { get; set; }
        public bool? Sidelined { get; set; }
        public bool? Discontinued { get; set; }

        //EmployedJob
        public DateTime? EmployedDate { get; set; }
        /// <summary>
        /// Kept as a string, so any leading zeros or formatting in the number are stored as
        /// entered.
        /// </summary>
        public string EmployedCompanyNo { get; set; }
        public bool? EmployedPermanentPosition { get; set; }
        public double? EmployedPercentage { get; set; }
        public bool? EmployedAdvertisedJobVacancy { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// This is decimal? while CcInternalPlacingDurationWeeks is double?, and C# has no implicit
        /// conversion between decimal and double, so comparing them needs an explicit cast.
        /// </summary>
        public decimal? CcDurationWeeks { get; set; }

        public DateTime? ToWaitListDate { get; set; }

        /// <summary>
        /// The class does not derive weeks from days: setting this to 14 leaves CcDurationWeeks
        /// unchanged.
        /// </summary>
        public int? CcDurationDays { get; set; }

        /// <summary>
        /// CcStartToEndDurationDays and CcStartToEndDurationWeeks are likewise set independently,
        /// as int? and decimal?.
        /// </summary>
        public int? CcStartToEndDurationDays { get; set; }
        public decimal? CcStartToEndDurationWeeks { get; set; }

        public bool? BackToPreviousWorkPlace { get; set; }
        public bool? TemporaryPosition { get; set; }

        public double? CcInternalPlacingDurationDays { get; set; }
        public double? CcInternalPlacingDurationWeeks { get; set; }
        public double? CcCurrentOrLastPartPercentNav { get; set; }
        public double? CcDaysWithNoReimbursementNow { get; set; }
        public double? CcWeeksWithNoReimbursementNow { get; set; }
        /// <summary>
        /// CcProgramStatus, CcPlacedAtActorsNow and CcAtDepartmentsNow are single strings, not
        /// collections.
        /// </summary>
        public string CcProgramStatus { get; set; }
        public int? InvolvedEmployee1Id { get; set; }
        public string CcPlacedAtActorsNow { get; set; }
        public string CcAtDepartmentsNow { get; set; }
        /// <summary>
        /// A non-nullable double, so an unset value and an explicit 0.0 cannot be told apart.
        /// </summary>
        public double PositionFractionAtStart { get; set; }
        public int? TeamId { get; set; }
        /// <summary>
        /// Separate from ToWaitListDate; nothing here computes the day count from that date.
        /// </summary>
        public int? CcDaysOnWaitList { get; set; }

        /// <summary>
        /// Actor, ApplicationContact, ApplicationProcessor, EmployedBy and InvolvedEmployee1 all
        /// use ActorActor, so one actor record can fill several roles on one order, each matched to
        /// its own id field.
        /// </summary>
        public ActorActor Actor { get; set; }
        public ProgramAdditionalContribution AdditionalContribution { get; set; }
        public ActorActor ApplicationContact { get; set; }
        public ActorActor ApplicationProcessor { get; set; }
        public ProgramContinuousSickLeave ContinuousSickLeave { get; set; }
        public ActorActor EmployedBy { get; set; }
        public ProgramEmployedIn EmployedIn { get; set; }
        public ProgramEndReason EndReason { get; set; }
        public ActorActor InvolvedEmployee1 { get; set; }
        public ProgramObjectiveAchieved ObjectiveAchieved { get; set; }
        public ProgramProfession Profession { get; set; }
        public ProgramProgramType ProgramType { get; set; }
        public ProgramTeam Team { get; set; }
        public ProgramWorkPrevention WorkPrevention { get; set; }
        /// <summary>
        /// These collections are null after construction and must be assigned before use.
        /// </summary>
        public ICollection<HoursHours> HoursHours { get; set; }
        public ICollection<JobJobProgramOrder> JobJobProgramOrder { get; set; }
        public ICollection<ProgramExternalPlacing> ProgramExternalPlacing { get; set; }
        public ICollection<ProgramInternalPlacing> ProgramInternalPlacing { get; set; }
        public ICollection<ProgramParticipationNav> ProgramParticipationNav { get; set; }
        public ICollection<ProgramProgramOrderAddition> ProgramProgramOrderAddition { get; set; }
        public ICollection<ProgramProgramOrderDiagnosis> ProgramProgramOrderDiagnosis { get; set; }
        public ICollection<ProgramProgramOrderToDo> ProgramProgramOrderToDo { get; set; }
        public ICollection<RatingLanguageTest> RatingLanguageTest { get; set; }
        public ICollection<RatingSlmEvaluation> RatingSlmEvaluation { get; set; }

        /// <summary>
        /// TaskTaskActor.ProgramOrderId is nullable, so this collection holds only the task rows
        /// that name this order.
        /// </summary>
        public ICollection<TaskTaskActor> TaskTaskActor { get; set; }
    }
}
