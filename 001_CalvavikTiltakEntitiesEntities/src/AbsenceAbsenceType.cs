/*
 * Lookup row that pairs an absence type id with its name and a Suspended flag.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Absence type lookup.
    /// </summary>
    public class AbsenceAbsenceType
    {
        public int AbsenceTypeId { get; set; }
        public string AbsenceType { get; set; }
        public bool Suspended { get; set; }
    }
}
