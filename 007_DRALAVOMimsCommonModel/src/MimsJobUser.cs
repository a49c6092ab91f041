/*
 * Maps MimsTicketUsers link rows, each tying one user to one job by two required Guids, with
 * navigation properties to both ends.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsTicketUsers")]
    public class MimsJobUser
    {
        [Key]
        public Guid ID { get; set; }

        public Guid UserID { get; set; }

        [Column("TicketID")]
        public Guid JobID { get; set; }

        public virtual MimsJob MimsJob { get; set; }

        public virtual MimsUser MimsUser { get; set; }
    }
}
