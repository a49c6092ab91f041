/*
 * Entity that records, for each ID, the date and time of the last sync; the date cannot be null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsClientSyncStatus")]
    public class MimsClientSyncStatus
    {
        [Key]
        public Guid ID { get; set; }

        public DateTime LastSyncDate { get; set; }
    }
}
