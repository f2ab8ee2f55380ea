/*
 * Describes a country with a name, an Oecd flag and audit stamps, plus the actors and locales that
 * refer to it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class LocalizationCountry
    {
        public int CountryId { get; set; }
        public string Name { get; set; }
        public bool Oecd { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Actors are kept in two separate collections, so those linked through each relationship
        /// stay apart.
        /// </summary>
        public ICollection<ActorActor> ActorActorCountry { get; set; }
        public ICollection<ActorActor> ActorActorCountryOfOriginNavigation { get; set; }
        public ICollection<LocalizationLocale> LocalizationLocale { get; set; }
    }
}
