/*
 * Records one user's visit to a page, with the time, a description and, when present, the actor
 * and table row that were viewed.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class LoggingActivityLog
    {
        public int ActivityLogId { get; set; }
        public int UserId { get; set; }
        public int PageId { get; set; }
        /// <summary>
        /// RelatedActorId, ViewedTableId and ViewedTableEntity are optional, so a row can name only
        /// a user and a page.
        /// </summary>
        public int? RelatedActorId { get; set; }
        public int? ViewedTableId { get; set; }
        public string ViewedTableEntity { get; set; }
        /// <summary>
        /// Non-nullable, unlike the CreatedDate stamp, so every entry has a logged time.
        /// </summary>
        public DateTime DateLogged { get; set; }
        public string Description { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public UiPage Page { get; set; }
        public ActorActor RelatedActor { get; set; }
        public AuthorizationUser User { get; set; }
    }
}
