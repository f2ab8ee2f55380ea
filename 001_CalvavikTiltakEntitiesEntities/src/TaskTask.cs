using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class TaskTask
    {
        public TaskTask()
        {
        }

        public int TaskId { get; set; }
        public bool Suspended { get; set; }
        public string Task { get; set; }
        public bool ToDo { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? PageId { get; set; }
        public int? TemplateId { get; set; }
        public int? InvolvedRoleId { get; set; }
        public int? DeadLineCalcBasisId { get; set; }
        /// <summary>
        /// Stored as a number next to DeadLineCalcBasisId; this class computes no deadline date
        /// from the two.
        /// </summary>
        public int? DaysFromCalcBasis { get; set; }
        public int? AssignToRespId { get; set; }
        public int? PageObjectId { get; set; }
        public string Description { get; set; }
        public int? RespEmployee1Id { get; set; }
        public int? IntervalUnitId { get; set; }
        /// <summary>
        /// RepeatInterval and RepeatAtUnitDayNo are non-nullable and read 0 when unset, while
        /// IntervalUnitId can be null.
        /// </summary>
        public int RepeatInterval { get; set; }
        public int RepeatAtUnitDayNo { get; set; }
        public bool NewDocAtEachRepetition { get; set; }

        public TaskAssignToResp AssignToResp { get; set; }
        public TaskDeadLineCalcBasis DeadLineCalcBasis { get; set; }
        public TaskIntervalUnit IntervalUnit { get; set; }
        public ProgramInvolvedRole InvolvedRole { get; set; }
        public UiPage Page { get; set; }
        public UiPageObject PageObject { get; set; }
        public ActorActor RespEmployee1 { get; set; }
        public DocumentDocumentTemplate Template { get; set; }
        /// <summary>
        /// Both collections are null after construction until assigned.
        /// </summary>
        public ICollection<TaskTaskActor> TaskTaskActor { get; set; }
        public ICollection<TaskTaskCollectionTask> TaskTaskCollectionTask { get; set; }
    }
}
