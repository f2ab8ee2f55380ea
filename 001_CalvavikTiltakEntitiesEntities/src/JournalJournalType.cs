/*
 * Lists a kind of journal entry with its name, a Suspended flag, audit stamps and the journals of
 * that kind.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class JournalJournalType
    {
        public int JournalTypeId { get; set; }
        public string JournalType { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        /// <summary>
        /// Non-nullable, so every type carries a day count, which is zero on a new instance.
        /// </summary>
        public int LockJournalAfterDays { get; set; }

        public ICollection<JournalJournal> JournalJournal { get; set; }
    }
}
