/*
 * Classifies additions by name, with a ReportColumnCode, a Suspended flag, audit stamps and the
 * additions of this type.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramAdditionType
    {
        public int AdditionTypeId { get; set; }
        public string Name { get; set; }
        public string ReportColumnCode { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Null on a new instance until it is assigned.
        /// </summary>
        public ICollection<ProgramAddition> ProgramAddition { get; set; }
    }
}
