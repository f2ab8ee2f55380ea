/*
 * Describes one logged event with a name, a description, a source, a time, an optional severity
 * and type code, and an optional user.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class LoggingEvent
    {
        public int EventId { get; set; }
        public string EventName { get; set; }
        public string Description { get; set; }
        public string Source { get; set; }
        public DateTime? Timestamp { get; set; }
        public int? Severity { get; set; }
        public string EventTypeCode { get; set; }
        public int? UserId { get; set; }

        public AuthorizationUser User { get; set; }
    }
}
