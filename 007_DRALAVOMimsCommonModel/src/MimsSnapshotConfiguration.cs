/*
 * Maps MimsSnapshotConfiguration rows: a required snapshot directory path of up to 500 characters
 * and its plugins, which the constructor starts as an empty set; ID is the key by naming
 * convention.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsSnapshotConfiguration")]
    public class MimsSnapshotConfiguration
    {
        public MimsSnapshotConfiguration()
        {
            Plugins = new HashSet<MimsSnapshotPlugin>();
        }

        public Guid ID { get; set; }

        [Required]
        [StringLength(500)]
        public string SnapshotDirectory { get; set; }

        public virtual ICollection<MimsSnapshotPlugin> Plugins { get; set; }
    }
}
