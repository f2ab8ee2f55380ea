/*
 * Holds one journal entry with a headline and a comment, written by one actor about another. An
 * entry can be filed under a chapter and a type, and carries lock state and audit stamps. Each
 * integer id sits beside an object reference of the matching type.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class JournalJournal
    {
        public int JournalId { get; set; }
        public int PerformedByActorId { get; set; }
        /// <summary>
        /// Nullable, so an entry can exist without a chapter.
        /// </summary>
        public int? ChapterId { get; set; }
        public string Comment { get; set; }
        public string Headline { get; set; }
        public DateTime? JournalDate { get; set; }
        public int? JournalTypeId { get; set; }
        public bool Locked { get; set; }
        /// <summary>
        /// LockedBy pairs with LockedByNavigation and LockedTime records when the lock happened;
        /// both are nullable, unlike the Locked flag.
        /// </summary>
        public int? LockedBy { get; set; }
        public DateTime? LockedTime { get; set; }
        public int AppliesForActorId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public bool? CcAutoLocked { get; set; }
        public string SmsId { get; set; }

        public ActorActor AppliesForActor { get; set; }
        public JournalChapter Chapter { get; set; }
        public JournalJournalType JournalType { get; set; }
        public AuthorizationUser LockedByNavigation { get; set; }
        public ActorActor PerformedByActor { get; set; }
    }
}
