/*
 * Describes one external placing of a program order at an actor. Start and end dates are required,
 * while the Cc duration values may be absent.
 */
using System;

namespace Calvavik.Tiltak.Entities.Dto
{
    public class ExternalPlacingDto
    {
        public int ExternalPlacingId { get; set; }
        public int ProgramOrderId { get; set; }
        public int? PlacedAtActorId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool CcActiveNow { get; set; }
        public int? CcDurationDays { get; set; }
        public decimal? CcDurationWeeks { get; set; }
    }
}
