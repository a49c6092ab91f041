/*
 * Maps MimsWebMap rows: a portal URL and item ID with an enabled flag and a name, linked to
 * configuration groups through GroupWebMaps, which the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsWebMap")]
    public class MimsWebMap : IEquatable<MimsWebMap>
    {
        public MimsWebMap()
        {
            GroupWebMaps = new HashSet<MimsConfigurationGroupWebMap>();
        }

        public Guid ID { get; set; }

        [StringLength(100)]
        public string Name { get; set; }

        [Required]
        [StringLength(250)]
        public string PortalURL { get; set; }

        [Required]
        public string PortalItemID { get; set; }

        [Required]
        public bool IsEnabled { get; set; }

        public virtual ICollection<MimsConfigurationGroupWebMap> GroupWebMaps { get; set; }

        /// <summary>
        /// Equality compares ID only, so two maps with the same ID but different names are equal,
        /// and null is never equal.
        /// </summary>
        public bool Equals(MimsWebMap other)
        {
            if (other == null) return false;
            return (this.ID == other.ID);
        }
    }
}
