/*
 * Describes a language locale that can be tied to one country, with audit stamps and the actors
 * that use it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class LocalizationLocale
    {
        public int LocaleId { get; set; }
        public string LanguageName { get; set; }
        /// <summary>
        /// Nullable, so a locale can stand without a country and Country can then be null.
        /// </summary>
        public int? CountryId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public LocalizationCountry Country { get; set; }
        public ICollection<ActorActor> ActorActor { get; set; }
    }
}
