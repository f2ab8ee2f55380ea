/*
 * Holds one Slm skill name with a Suspended flag and audit fields, plus the evaluations that rate
 * it.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class RatingSlmSkill
    {
        public RatingSlmSkill()
        {
        }

        public int SlmSkillId { get; set; }
        public string SlmSkill { get; set; }
        public bool Suspended { get; set; }

        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        /// <summary>
        /// Null after construction until assigned.
        /// </summary>
        public ICollection<RatingSlmEvaluation> RatingSlmEvaluation { get; set; }
    }
}
