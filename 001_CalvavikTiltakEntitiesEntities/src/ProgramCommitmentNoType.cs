/*
 * Names a kind of commitment number, with audit stamps and the commitment numbers of that kind;
 * unlike most lookups here, it has no Suspended flag.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class ProgramCommitmentNoType
    {
        public int CommitmentNoTypeId { get; set; }
        public string Name { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<ProgramCommitmentNo> ProgramCommitmentNo { get; set; }
    }
}
