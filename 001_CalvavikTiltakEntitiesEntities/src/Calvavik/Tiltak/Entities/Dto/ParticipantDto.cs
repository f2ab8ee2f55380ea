/*
 * Shapes a participant for transfer with the same contact, address and classification fields as
 * ActorDto. Its key is called ActorId instead of Id, and it has no organization number, picture or
 * job offers. It carries its program orders as a list of the small ProgramOrderDto defined
 * alongside it, which callers must fill because no constructor here maps from an entity.
 */
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Dto
{
    public class ParticipantDto
    {
        public ParticipantDto()
        {
        }

        public int? ActorId { get; set; }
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
        public int? IndustryId { get; set; }
        public int? EmployedIn { get; set; }
        public int? DeploymentStatusId { get; set; }
        public string PostalCode { get; set; }
        public string PostalPlace { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Stays null until assigned, since the constructor does not create a list.
        /// </summary>
        public List<ProgramOrderDto> ProgramOrder { get; set; }
    }

    /// <summary>
    /// Summarises one program order with its type as text and optional start and end dates, either
    /// of which may be null.
    /// </summary>
    public class ProgramOrderDto
    {
        public int ProgramOrderId { get; set; }
        public string ProgramType { get; set; }
        public System.DateTime? StartDate { get; set; }
        public System.DateTime? EndDate { get; set; }
    }
}
