/*
 * Holds one user account record: login fields, contact data, status flags, audit fields and a
 * two-factor code with its timestamp. It also holds collections of the records in other entity
 * classes that point back to this user. The class has no logic and every member is an
 * auto-property, so any rule about these values lives in the code that reads and writes them.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUser
    {
        /// <summary>
        /// Leaves every collection property null, unlike CompetenceCompetenceLevel, so callers must
        /// assign a collection before adding to it.
        /// </summary>
        public AuthorizationUser()
        {
        }

        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so null and zero are separate states; nothing in this class counts up or
        /// resets the value.
        /// </summary>
        public int? NumberOfAttempts { get; set; }
        public bool Suspended { get; set; }
        public int? ExtendedRecordId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public bool LockedOut { get; set; }
        public string UserEnvAppSettings { get; set; }
        public string TwoFactorCode { get; set; }
        /// <summary>
        /// Stored apart from TwoFactorCode; nothing in this class ties the two together or checks
        /// how old the code is.
        /// </summary>
        public DateTime? TwoFactorCodeTimestamp { get; set; }

        public ICollection<ActorActor> ActorActor { get; set; }
        /// <summary>
        /// Both collections hold AuthorizationUserConnectedUser rows, and their suffixes match its
        /// ConnectedUser and User references, so one user can appear on either side of a link.
        /// </summary>
        public ICollection<AuthorizationUserConnectedUser> AuthorizationUserConnectedUserConnectedUser { get; set; }
        public ICollection<AuthorizationUserConnectedUser> AuthorizationUserConnectedUserUser { get; set; }
        public ICollection<AuthorizationUserOperation> AuthorizationUserOperation { get; set; }
        public ICollection<AuthorizationUserUserGroup> AuthorizationUserUserGroup { get; set; }
        /// <summary>
        /// There are four DocumentBlobDocument collections, one for each user reference on that
        /// class: being edited, changed, created and locked.
        /// </summary>
        public ICollection<DocumentBlobDocument> DocumentBlobDocumentBeingEditedByUser { get; set; }
        public ICollection<DocumentBlobDocument> DocumentBlobDocumentChangedByUser { get; set; }
        public ICollection<DocumentBlobDocument> DocumentBlobDocumentCreatedByUser { get; set; }
        public ICollection<DocumentBlobDocument> DocumentBlobDocumentLockedByUser { get; set; }
        public ICollection<DocumentDocumentTemplate> DocumentDocumentTemplateChangedByUser { get; set; }
        public ICollection<DocumentDocumentTemplate> DocumentDocumentTemplateCreatedByUser { get; set; }
        public ICollection<DocumentDocumentTemplate> DocumentDocumentTemplateLockedByUser { get; set; }
        public ICollection<JournalJournal> JournalJournal { get; set; }
        public ICollection<LoggingActivityLog> LoggingActivityLog { get; set; }
        public ICollection<LoggingChangeLog> LoggingChangeLog { get; set; }
        public ICollection<LoggingEvent> LoggingEvent { get; set; }
        public ICollection<RatingLanguageTest> RatingLanguageTest { get; set; }
        public ICollection<RatingSlmEvaluation> RatingSlmEvaluation { get; set; }
        public ICollection<TaskTaskActor> TaskTaskActorAssignedToUser { get; set; }
        public ICollection<TaskTaskActor> TaskTaskActorPerformedByNavigation { get; set; }
        public ICollection<ToDoToDo> ToDoToDo { get; set; }
        public ICollection<UiGridConfiguration> UiGridConfiguration { get; set; }
    }
}
