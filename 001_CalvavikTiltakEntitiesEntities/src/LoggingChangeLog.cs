/*
 * Records one column change: the table and record it touched, the old and new values as text, who
 * made it and when, and an optional related actor.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class LoggingChangeLog
    {
        public int ChangeLogId { get; set; }
        public DateTime? ChangedDateTime { get; set; }
        public int? UserId { get; set; }
        public string ChangedColumnName { get; set; }
        /// <summary>
        /// Both values are strings, so one table can log columns of any type.
        /// </summary>
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public int RelatedRecordId { get; set; }
        public string ChangeDescription { get; set; }
        public string TableName { get; set; }
        public int? RelatedActorId { get; set; }

        public ActorActor RelatedActor { get; set; }
        public AuthorizationUser User { get; set; }
    }
}
