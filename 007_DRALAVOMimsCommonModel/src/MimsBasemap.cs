/*
 * Entity for a basemap file with its display name, cron schedule, enabled flag and last extract
 * time, linked to configuration groups through MimsConfigurationGroupBasemap rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsBasemap")]
    public class MimsBasemap : IEquatable<MimsBasemap>
    {
        public MimsBasemap()
        {
            GroupBasemaps = new HashSet<MimsConfigurationGroupBasemap>();
        }

        /// <summary>
        /// Has no Key attribute; Entity Framework takes a property named ID as the key by
        /// convention.
        /// </summary>
        public Guid ID { get; set; }

        [StringLength(100)]
        public string Name { get; set; }

        [Required]
        [StringLength(250)]
        public string BasemapFilename { get; set; }

        public DateTime? LastExtractDate { get; set; }

        public bool IsEnabled { get; set; }

        [Required]
        [StringLength(50)]
        public string CronSchedule { get; set; }

        public virtual ICollection<MimsConfigurationGroupBasemap> GroupBasemaps { get; set; }

        /// <summary>
        /// Equality is by ID only, and so is the hash code.
        /// </summary>
        public bool Equals(MimsBasemap other)
        {
            if (other == null)
            {
                return false;
            }

            return ID == other.ID;
        }

        /// <summary>
        /// Hashing only the ID keeps equal basemaps in the same bucket, so a HashSet of basemaps
        /// holds one entry per ID.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }
}
