/*
 * Flattens an ActorActor entity into a transfer object. The copying constructor reads each scalar
 * column straight across and, for three lookups, prefers the id on a loaded related object over
 * the raw foreign-key column. The job offer collection and the picture are copied only when they
 * hold data, so consumers see null both when they are missing and when they are empty. The
 * parameterless constructor leaves every property at its default, for callers that fill the object
 * themselves.
 */
using System.Collections.Generic;
using System.Linq;
using Calvavik.Tiltak.Entities.Entities;

namespace Calvavik.Tiltak.Entities.Dto
{
    public class ActorDto
    {
        public ActorDto()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null actor before any property is read. Related
        /// objects on the actor may be null and are checked one by one below.
        /// </summary>
        public ActorDto(ActorActor actor)
        {
            if (actor == null) { throw new System.ArgumentNullException("actor"); }

            Id = actor.ActorId;
            Name = actor.Name;
            FirstName = actor.FirstName;
            LastName = actor.LastName;
            Address1 = actor.Address1;
            Address2 = actor.Address2;
            Address3 = actor.Address3;
            Address4 = actor.Address4;            
            WebAddress = actor.WebAddress;
            Phone = actor.Phone;
            Mobile = actor.Mobile;
            Email = actor.Email;
            ContactForActorId = actor.ContactForActorId;
            ResponsibleActor = actor.ResponsibleActor;
            SystemActorTypeId = actor.SystemActorTypeId;
            MainContact = actor.MainContact;

            OrganizationNumber = actor.OrganizationNumber;
            // When Industry is loaded, its IndustryId wins; otherwise the IndustryId column is
            // used. So an entity whose column says 0 but whose loaded Industry has id 5 yields 5.
            // The next two lines follow the same rule.
            IndustryId = (actor.Industry == null) ? actor.IndustryId : actor.Industry.IndustryId;
            EmployedIn = (actor.EmployedInNavigation == null) ? actor.EmployedIn : actor.EmployedInNavigation.EmployedInId;
            DeploymentStatusId = (actor.DeploymentStatus == null) ? actor.DeploymentStatusId : actor.DeploymentStatus.DeploymentStatusId;
            PostalCode = actor.PostalCode;
            PostalPlace = actor.PostalPlace;
            Comment = actor.Comment;
            RivAgreement = actor.RivAgreement;
            // A null or empty job offer collection becomes null rather than an empty list. A
            // non-empty one is copied into a new List that holds the same JobJobOffer objects.
            JobJobOffer = (actor.JobJobOffer != null && actor.JobJobOffer.Any()) ? actor.JobJobOffer.ToList() : null;
            ActorPictureId = actor.ActorPictureId;
            // The picture object is kept only when its Picture data has at least one element.
            // ActorPictureId is copied in every case, so the id can be set while ActorPicture is
            // null.
            ActorPicture = (actor.ActorPicture != null && actor.ActorPicture.Picture.Any()) ? actor.ActorPicture : null;

        }
        public int? Id { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }
        public int? ContactForActorId { get; set; }
        public int? ResponsibleActor { get; set; }
        public int? SystemActorTypeId { get; set; }
        public bool? MainContact { get; set; }
        public string OrganizationNumber { get; set; }
        public int? IndustryId { get; set; }
        public int? EmployedIn { get; set; }
        public int? DeploymentStatusId { get; set; }
        public string PostalCode { get; set; }
        public string PostalPlace { get; set; }
        public string Comment { get; set; }
        public bool RivAgreement { get; set; }
        public List<JobJobOffer> JobJobOffer { get; set; }
        public int? ActorPictureId { get; set; }
        public ActorActorPicture ActorPicture { get; set; }
        /// <summary>
        /// The copying constructor does not fill this, so it stays null until a caller assigns it.
        /// </summary>
        public List<ExternalPlacingDto> ProgramExternalPlacingPlacedAtActor { get; set; }
    }
}
