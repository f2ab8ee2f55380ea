/*
 * Plain property holders for a response whose units sit in a list under an object named _embedded.
 * BrRegResponse wraps BrRegEmbedded, whose Enheter holds BrRegUnit records, and each unit carries
 * nested organisation form, business address and sector code objects. The types hold no logic, and
 * nothing here initializes the reference properties.
 */
using System.Collections.Generic;

namespace Calvavik.Tiltak.Mobile.Dto
{
    public class BrRegResponse
    {
        /// <summary>
        /// Stays null until assigned, so callers must check it before reading Enheter.
        /// </summary>
        public BrRegEmbedded _embedded { get; set; }
    }

    public class BrRegEmbedded
    {
        public List<BrRegUnit> Enheter { get; set; }
    }

    public class BrRegUnit
    {
        public string Navn { get; set; }
        public string Hjemmeside { get; set; }
        /// <summary>
        /// A plain int, so a count that was never set reads as 0 rather than as absent.
        /// </summary>
        public int AntallAnsatte { get; set; }
        public BrRegOrgForm Organisasjonsform { get; set; }
        public BrRegAddress ForretningsAdresse { get; set; }
        public string Organisasjonsnummer { get; set; }
        /// <summary>
        /// Nullable, so a unit without a known date keeps null instead of DateTime.MinValue.
        /// </summary>
        public System.DateTime? Stiftelsesdato { get; set; }
        public BrRegInstitutionSector InstitusjonellSektorkode { get; set; }
        /// <summary>
        /// Each registry flag defaults to false when not set.
        /// </summary>
        public bool RegistrertIForetaksregisteret { get; set; }
        public bool RegistrertIStiftelsesregisteret { get; set; }
        public bool RegistrertIFrivillighetsregisteret { get; set; }
        public bool Konkurs { get; set; }
        public bool UnderAvvikling { get; set; }
        public bool RegistrertIMvaregisteret { get; set; }
    }

    public class BrRegOrgForm
    {
        public string Beskrivelse { get; set; }
        public string Kode { get; set; }
    }

    public class BrRegInstitutionSector
    {
        public string Kode { get; set; }
        public string Beskrivelse { get; set; }
    }
    public class BrRegAddress
    {
        /// <summary>
        /// Address lines as an array, which is null unless assigned.
        /// </summary>
        public string[] Adresse { get; set; }
        public string Kommune { get; set; }
        public string Kommunenummer { get; set; }
        public string Postnummer { get; set; }
        public string Poststed { get; set; }
    }
}
