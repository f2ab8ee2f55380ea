/*
 * Lookup row for a job with a Suspended flag and audit fields. Job offers to actors and program
 * order links both point to it, and both collections start null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class JobJob
    {
        public JobJob()
        {
        }

        public int JobId { get; set; }
        public string Job { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<JobJobOffer> JobJobOffer { get; set; }
        public ICollection<JobJobProgramOrder> JobJobProgramOrder { get; set; }
    }
}
