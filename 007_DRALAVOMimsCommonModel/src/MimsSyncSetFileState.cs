/*
 * Maps MimsSyncSetFileState rows recording one file's name, its required checksum and its optional
 * modified date and size, for a sync set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsSyncSetFileState")]
    public class MimsSyncSetFileState
    {
        public Guid ID { get; set; }

        [Required]
        public string Filename { get; set; }

        [Required]
        [StringLength(255)]
        public string Checksum { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public Guid SyncSetID { get; set; }

        public long? Filesize { get; set; }
        public virtual MimsSyncSet MimsSyncSet { get; set; }

        [NotMapped]
        public string FilenameOnly
        {
            get
            {
                // Strips directories from the stored path: "folder/sub/data.csv" gives "data.csv",
                // and a path ending in a separator gives an empty string.
                return Path.GetFileName(this.Filename);
            }
        }
    }
}
