/*
 * Links an actor to a job with audit fields, holding the two ids and both referenced records;
 * unlike JobJobProgramOrder, it has no Id of its own.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class JobJobOffer
    {
        public int ActorId { get; set; }
        public int JobId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ActorActor Actor { get; set; }
        public JobJob Job { get; set; }
    }
}
