/*
 * Entity for one feature service on an ArcGIS server: each service belongs to one server through
 * ArcGISServerID and owns a collection of incrementals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsArcGISFeatureService")]
    public class MimsArcGISFeatureService
    {
        public MimsArcGISFeatureService()
        {
            // Starts the incrementals as an empty set, so incrementals can be added to a new
            // instance without a null check.
            MimsArcGISServerIncrementals = new HashSet<MimsArcGISServerIncremental>();
        }

        [Key]
        public Guid ID { get; set; }

        [Required]
        [StringLength(100)]
        public string ServiceName { get; set; }

        [Required]
        public string ServiceURI { get; set; }


        /// <summary>
        /// Foreign key to MimsArcGISServer, mapped in OnModelCreating.
        /// </summary>
        public Guid ArcGISServerID { get; set; }

        public virtual MimsArcGISServer MimsArcGISServer { get; set; }

        public virtual ICollection<MimsArcGISServerIncremental> MimsArcGISServerIncrementals { get; set; }
    }
}
