/*
 * Describes a diagnosis with an optional group, a Suspended flag and audit stamps, plus the
 * program order links that use it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramDiagnosis
    {
        public ProgramDiagnosis()
        {
            // Unlike every other collection in these entities, this one starts as an empty set, so
            // callers can add to it or iterate it without a null check.
            ProgramProgramOrderDiagnosis = new HashSet<ProgramProgramOrderDiagnosis>();
        }

        public int DiagnosisId { get; set; }
        public string Diagnosis { get; set; }
        public int? DiagnosisGroup { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ProgramDiagnosisGroup DiagnosisGroupNavigation { get; set; }
        public ICollection<ProgramProgramOrderDiagnosis> ProgramProgramOrderDiagnosis { get; set; }
    }
}
