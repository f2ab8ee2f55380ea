/*
 * Holds one language test rating value with a Suspended flag and audit fields, plus the language
 * tests that use it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class RatingLanguageTestRating
    {
        public RatingLanguageTestRating()
        {
        }

        public int LanguageTestRatingId { get; set; }
        public string Rating { get; set; }
        public bool Suspended { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Null after construction until assigned.
        /// </summary>
        public ICollection<RatingLanguageTest> RatingLanguageTest { get; set; }
    }
}
