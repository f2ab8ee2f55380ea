using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// A period of absence for an actor, with its fraction and certification.
    /// </summary>
    public class AbsenceAbsence
    {
        public int AbsenceId { get; set; }
        public int ActorId { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        /// <summary>
        /// Percentage of absence, where 100 means fully absent.
        /// </summary>
        public double AbsenceFraction { get; set; }
        public bool DoctorCertified { get; set; }
        public bool SelfCertified { get; set; }
        public double? CalendarDays { get; set; }
        public int? AbsenceTypeId { get; set; }

        public AbsenceAbsenceType AbsenceType { get; set; }
    }
}
