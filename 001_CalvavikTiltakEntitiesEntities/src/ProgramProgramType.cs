/*
 * Holds one program type: captions, its group id, flags such as EndReasonRequired and
 * InvolvementRequired, goal figures, an anonymize delay and audit fields. Program orders, plan
 * numbers, price lists, commitment numbers, allowed end reasons and ratings point to it, and the
 * collections at the end list each of them. The empty constructor leaves both references and all
 * collections null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramProgramType
    {
        public ProgramProgramType()
        {
        }

        public int ProgramTypeId { get; set; }
        public bool EndReasonRequired { get; set; }
        public bool InvolvementRequired { get; set; }
        public string ProgramCaption { get; set; }
        /// <summary>
        /// An int id of the group; the group object itself is in ProgramGroupNavigation.
        /// </summary>
        public int ProgramGroup { get; set; }
        /// <summary>
        /// A string on this class, while on ProgramProgramOrder a property of the same name holds
        /// this whole class.
        /// </summary>
        public string ProgramType { get; set; }
        public bool Suspended { get; set; }
        /// <summary>
        /// Nullable, unlike the other flags here, so null is a third state besides true and false.
        /// </summary>
        public bool? IncludeInAssociationReport { get; set; }
        public string ExternalCaption { get; set; }
        public bool Transferable { get; set; }
        public bool FullReimbursement { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public bool IndividualCommitmentNo { get; set; }
        public bool GroupCommitmentNo { get; set; }
        public int? RespEmployee1Id { get; set; }
        /// <summary>
        /// The goal figures and AnonymizeDaysAfterEnd are non-nullable ints, so an unset type reads
        /// 0 for each.
        /// </summary>
        public int GoalMonthHoursParticipant { get; set; }
        public int GoalDaysOnWaitlist { get; set; }
        public int GoalWeeksToJobTraining { get; set; }
        public int AnonymizeDaysAfterEnd { get; set; }

        public ProgramProgramGroup ProgramGroupNavigation { get; set; }
        public ActorActor RespEmployee1 { get; set; }
        public ICollection<ProgramCommitmentNo> ProgramCommitmentNo { get; set; }
        public ICollection<ProgramPlanNumber> ProgramPlanNumber { get; set; }
        public ICollection<ProgramPriceList> ProgramPriceList { get; set; }
        public ICollection<ProgramProgramOrder> ProgramProgramOrder { get; set; }
        /// <summary>
        /// Each row ties this type to one end reason through ProgramProgramTypeEndReason.
        /// </summary>
        public ICollection<ProgramProgramTypeEndReason> ProgramProgramTypeEndReason { get; set; }
        public ICollection<RatingLanguageTest> RatingLanguageTest { get; set; }
        public ICollection<RatingSlmEvaluation> RatingSlmEvaluation { get; set; }

        public ICollection<TaskTaskCollectionProgramType> TaskTaskCollectionProgramType { get; set; }
    }
}
