/*
 * Holds one journal chapter: a key, its text, a Suspended flag, audit stamps, and the journals
 * filed under it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class JournalChapter
    {
        public int ChapterId { get; set; }
        public string Chapter { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Starts null on a new instance because no constructor fills it, so assign it or check for
        /// null before iterating.
        /// </summary>
        public ICollection<JournalJournal> JournalJournal { get; set; }
    }
}
