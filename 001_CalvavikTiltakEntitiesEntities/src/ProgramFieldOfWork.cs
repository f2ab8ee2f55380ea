/*
 * Names a field of work with optional ReportAs and RowInYearReport numbers, a Suspended flag and
 * audit stamps, and lists the internal placings in that field.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramFieldOfWork
    {
        public int FieldOfWorkId { get; set; }
        public string FieldOfWork { get; set; }
        public int? ReportAs { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? RowInYearReport { get; set; }

        /// <summary>
        /// Null on a new instance until it is assigned.
        /// </summary>
        public ICollection<ProgramInternalPlacing> ProgramInternalPlacing { get; set; }
    }
}
