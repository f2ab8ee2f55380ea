/*
 * Links a program order to a diagnosis through their ids, adds its own Id and audit fields, and
 * carries references to both sides.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramProgramOrderDiagnosis
    {
        public int ProgramOrderId { get; set; }
        public int DiagnosisId { get; set; }
        /// <summary>
        /// This key is separate from the id pair, so the class itself does not stop one order and
        /// diagnosis pair from appearing twice.
        /// </summary>
        public int Id { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ProgramDiagnosis Diagnosis { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
    }
}
