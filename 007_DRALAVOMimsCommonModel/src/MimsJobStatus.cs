/*
 * Maps MimsTicketStatus rows, each pairing a JobStatus enum value with its display text, which is
 * stored in the StatusText column and capped at 50 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsTicketStatus")]
    public class MimsJobStatus
    {
        [Key]
        public Guid ID { get; set; }

        public JobStatus Status { get; set; }

        [Required]
        [StringLength(50)]
        [Column("StatusText")]
        public string Text { get; set; }
    }
}
