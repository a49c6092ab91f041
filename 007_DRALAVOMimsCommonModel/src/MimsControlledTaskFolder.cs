/*
 * Entity for a folder tied to a controlled task by ControlledTaskID, with an optional subdirectory
 * flag, a file filter of up to 50 characters and an optional minimum file size.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsControlledTaskFolders")]
    public class MimsControlledTaskFolder
    {
        [Key]
        public Guid ID { get; set; }

        public Guid ControlledTaskID { get; set; }

        public string FolderName { get; set; }

        public bool? IncludeSubdirectories { get; set; }

        [StringLength(50)]
        public string FileFilter { get; set; }

        public int? MinimumFileSize { get; set; }

        public virtual MimsControlledTask MimsControlledTask { get; set; }
    }
}
