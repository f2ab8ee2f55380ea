/*
 * Records a participation percentage for one program order between a start date and an end date,
 * with an optional comment, audit stamps and a CcActiveNow flag.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramParticipationNav
    {
        public int ParticipationNavId { get; set; }
        public int ProgramOrderId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// A non-nullable double, so every period carries a percentage, which is zero by default.
        /// </summary>
        public double ParticipationPercent { get; set; }
        public string Comment { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public bool CcActiveNow { get; set; }

        public ProgramProgramOrder ProgramOrder { get; set; }
    }
}
