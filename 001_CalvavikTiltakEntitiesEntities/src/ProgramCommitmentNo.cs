/*
 * Describes a typed commitment number that is valid over a period. It can be tied to an actor, an
 * application processor, a program type and a responsible employee. It carries allocations,
 * invoice flags, hour limits, and the hour records booked against it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramCommitmentNo
    {
        public int CommitmentNoId { get; set; }
        public int CommitmentNoTypeId { get; set; }
        public string CommitmentNo { get; set; }
        public int? ActorId { get; set; }
        public int? ApplicationProcessorId { get; set; }
        public int? ProgramTypeId { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so every commitment carries both ends of its period.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// The allocation figures are nullable doubles, so an unset value is distinct from zero.
        /// </summary>
        public double? HoursAllocated { get; set; }
        public double? PricePerHour { get; set; }
        public double? PersonsAllocated { get; set; }
        public double? AmountAllocated { get; set; }
        public bool FixedPrice { get; set; }
        public bool Invoiced { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public double? CcHoursSpent { get; set; }
        public bool CcActiveNow { get; set; }
        public int? RespEmployee1Id { get; set; }
        /// <summary>
        /// Unlike the allocations, these two hour limits are non-nullable and start at zero.
        /// </summary>
        public double HoursMaxInvoiceMonth { get; set; }
        public double HoursWarnHoursBefore { get; set; }

        public ActorActor Actor { get; set; }
        public ActorActor ApplicationProcessor { get; set; }
        public ProgramCommitmentNoType CommitmentNoType { get; set; }
        public ProgramProgramType ProgramType { get; set; }
        public ActorActor RespEmployee1 { get; set; }
        public ICollection<HoursHours> HoursHours { get; set; }
    }
}
