/*
 * Maps MimsWebRibbonButtonTool rows: a ribbon button with a required caption and large icon URI,
 * and optional configuration text, role name, class ID and description. It also holds its
 * content-group and group-button links, both started empty by the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsWebRibbonButtonTool")]
    public class MimsWebRibbonButtonTool
    {
        public MimsWebRibbonButtonTool()
        {
            MimsWebRibbonContentGroups = new HashSet<MimsWebRibbonContentGroup>();
            MimsWebRibbonGroupButtons = new HashSet<MimsWebRibbonGroupButton>();
        }

        public Guid ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Caption { get; set; }

        [Required]
        [StringLength(100)]
        public string LargeIconURI { get; set; }

        public string Configuration { get; set; }

        /// <summary>
        /// Nullable and capped at 50 characters; this class only stores the role name and does not
        /// check it.
        /// </summary>
        [StringLength(50)]
        public string RequiredRole { get; set; }

        public Guid? ConfigurationClassID { get; set; }

        [StringLength(255)]
        public string Description { get; set; }

        public virtual MimsConfigurationClass MimsConfigurationClass { get; set; }

        public virtual ICollection<MimsWebRibbonContentGroup> MimsWebRibbonContentGroups { get; set; }

        public virtual ICollection<MimsWebRibbonGroupButton> MimsWebRibbonGroupButtons { get; set; }
    }
}
