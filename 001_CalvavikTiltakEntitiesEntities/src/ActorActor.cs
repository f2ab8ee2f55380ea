using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// A person or company in the register: participants, contacts, employees and companies.
    /// </summary>
    public class ActorActor
    {
        public int ActorId { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string PostalCode { get; set; }
        public string PostalPlace { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }
        public string Comment { get; set; }
        public string OrganizationNumber { get; set; }
        public int? ContactForActorId { get; set; }
        /// <summary>
        /// Despite the name, this holds the responsible actor's id, and
        /// ResponsibleActorNavigation is the actor object.
        /// </summary>
        public int? ResponsibleActor { get; set; }
        public int? SystemActorTypeId { get; set; }
        public bool? MainContact { get; set; }
        public int? IndustryId { get; set; }
        /// <summary>
        /// Despite the name, this holds the ProgramEmployedIn id, and EmployedInNavigation is the
        /// object.
        /// </summary>
        public int? EmployedIn { get; set; }
        public int? DeploymentStatusId { get; set; }
        public int? CompanyTypeId { get; set; }
        public int? CountryId { get; set; }
        public int? ActorPictureId { get; set; }
        public int? UserId { get; set; }
        public bool RivAgreement { get; set; }
        public bool Suspended { get; set; }

        public ActorActorPicture ActorPicture { get; set; }
        public ActorCompanyType CompanyType { get; set; }
        public LocalizationCountry Country { get; set; }
        public ActorDeploymentStatus DeploymentStatus { get; set; }
        public ProgramEmployedIn EmployedInNavigation { get; set; }
        public ActorIndustry Industry { get; set; }
        public ActorActor ResponsibleActorNavigation { get; set; }
        /// <summary>
        /// Collections stay null unless set: a PUT with a list, even an empty one, replaces the
        /// stored rows, while null leaves them alone.
        /// </summary>
        public ICollection<ActorActor> InverseContactForActor { get; set; }
        public ICollection<JobJobOffer> JobJobOffer { get; set; }
        public ICollection<ProgramExternalPlacing> ProgramExternalPlacingPlacedAtActor { get; set; }
        public ICollection<ProgramProgramOrder> ProgramProgramOrderActor { get; set; }
    }
}
