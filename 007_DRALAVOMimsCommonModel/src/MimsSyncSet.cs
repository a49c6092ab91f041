/*
 * Maps MimsSyncSet rows: a named file synchronisation set with server and client folders, folder
 * and file include and exclude filters, packaging and naming options, a transport type and an
 * optional group. The constructor starts its configuration-group links and tracked file states as
 * empty sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsSyncSet")]
    public class MimsSyncSet
    {
        public MimsSyncSet()
        {
            MimsConfigurationGroupSyncSets = new HashSet<MimsConfigurationGroupSyncSet>();
            MimsSyncSetFileStates = new HashSet<MimsSyncSetFileState>();
        }

        public Guid ID { get; set; }

        [Required]
        [StringLength(50)]
        public string SyncSetName { get; set; }

        /// <summary>
        /// Not nullable, so a new instance holds the enum's zero value until it is set.
        /// </summary>
        public MimsSyncSetCardinality Cardinality { get; set; }

        public string ServerFolderName { get; set; }

        public string ClientFolderName { get; set; }

        /// <summary>
        /// These options are nullable booleans, so each has a third, unset state that callers must
        /// handle alongside true and false.
        /// </summary>
        public bool? IncludeSubDirectories { get; set; }

        public bool? SetReadOnly { get; set; }

        /// <summary>
        /// Each of the four filter strings is capped at 50 characters.
        /// </summary>
        [StringLength(50)]
        public string ExcludeFolderFilter { get; set; }

        [StringLength(50)]
        public string IncludeFolderFilter { get; set; }

        [StringLength(50)]
        public string ExcludeFileFilter { get; set; }

        [StringLength(50)]
        public string IncludeFileFilter { get; set; }

        public bool? Zip { get; set; }

        public bool? CreateMachineSubDirectory { get; set; }

        public bool? AppendMachineName { get; set; }

        public bool? AppendDateTime { get; set; }

        public bool? DeleteAfterProcess { get; set; }

        public MimsSyncSetTransportType? TransportType { get; set; }

        public bool? Automatic { get; set; }

        public Guid? SyncSetGroupID { get; set; }

        public bool? DeleteServerAfterProcess { get; set; }

        public virtual ICollection<MimsConfigurationGroupSyncSet> MimsConfigurationGroupSyncSets { get; set; }

        public virtual MimsSyncSetGroup MimsSyncSetGroup { get; set; }

        public virtual ICollection<MimsSyncSetFileState> MimsSyncSetFileStates { get; set; }
    }
}
