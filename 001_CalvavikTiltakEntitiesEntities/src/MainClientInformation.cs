/*
 * Holds a client company's identity and contact details: names, registration numbers, address
 * lines, postal code and place, email, web, phone, fax and account number, plus audit stamps. It
 * has no reference to any other entity.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class MainClientInformation
    {
        public int ClientId { get; set; }
        public string CompanyName { get; set; }
        public string OrganizationNumber { get; set; }
        /// <summary>
        /// The address is split into four free-text lines rather than typed parts, and PostalCode
        /// and PostalPlace are kept separately further down.
        /// </summary>
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string AccountNumber { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public string CompanyNumber { get; set; }
        public string PostalCode { get; set; }
        public string PostalPlace { get; set; }
    }
}
