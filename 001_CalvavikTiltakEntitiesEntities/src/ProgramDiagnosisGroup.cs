/*
 * Names a group of diagnoses, with a Suspended flag, audit stamps, an optional report row number
 * and the diagnoses in the group.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramDiagnosisGroup
    {
        public int DiagnosisGroupId { get; set; }
        public string DiagnosisGroup { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// A nullable row position, so a group can have none.
        /// </summary>
        public int? RowInYearReport { get; set; }

        public ICollection<ProgramDiagnosis> ProgramDiagnosis { get; set; }
    }
}
