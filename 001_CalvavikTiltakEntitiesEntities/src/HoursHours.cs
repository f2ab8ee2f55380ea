/*
 * Records an amount of hours on one date, with a type, a comment and two actors: the one the hours
 * apply to and the one who performed them. Optional links tie the entry to a program order, a
 * commitment number and an invoice status, and an optional date records when it was imported.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class HoursHours
    {
        public int HoursId { get; set; }
        public string Comment { get; set; }
        public DateTime HoursDate { get; set; }
        /// <summary>
        /// A double with no range check in this class, so negative or fractional values pass
        /// through unchanged.
        /// </summary>
        public double Hours { get; set; }
        public int? HoursTypeId { get; set; }
        /// <summary>
        /// Both actor ids are required, and nothing in this class stops them from naming the same
        /// actor.
        /// </summary>
        public int AppliesForActorId { get; set; }
        public int PerformedByActorId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? ProgramOrderId { get; set; }
        public int? CommitmentNoId { get; set; }
        public DateTime? ImportedDate { get; set; }
        public int? InvStatusId { get; set; }

        public ActorActor AppliesForActor { get; set; }
        public ProgramCommitmentNo CommitmentNo { get; set; }
        public HoursHoursType HoursType { get; set; }
        public HoursInvStatus InvStatus { get; set; }
        public ActorActor PerformedByActor { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
    }
}
