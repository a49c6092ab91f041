/*
 * Maps MimsSnapshotPlugins rows. Each is one plugin of a snapshot configuration, giving its class,
 * sequence number, enabled flag, short configuration text and SnapshotType, with navigation
 * properties to the class and to the owning snapshot.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsSnapshotPlugins")]
    public class MimsSnapshotPlugin
    {
        public Guid ID { get; set; }

        public Guid SnapshotID { get; set; }

        public Guid ClassID { get; set; }

        public int Sequence { get; set; }

        public bool IsEnabled { get; set; }

        [StringLength(100)]
        public string Configuration { get; set; }

        /// <summary>
        /// Nullable, so null is a third state beside true and false.
        /// </summary>
        public bool? RunAsSeparateProcess { get; set; }

        public SnapshotType PluginType { get; set; }

        public virtual MimsConfigurationClass MimsConfigurationClass { get; set; }

        public virtual MimsSnapshotConfiguration MimsSnapshotConfiguration { get; set; }
    }
}
