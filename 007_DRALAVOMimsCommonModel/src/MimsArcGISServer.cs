/*
 * Entity for an ArcGIS server record: its name, its address, optional credentials with an
 * authentication mode, and the feature services that belong to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsArcGISServer")]
    public class MimsArcGISServer
    {
        public MimsArcGISServer()
        {
            // An empty set, so services can be added to a new server before it is saved.
            FeatureServices = new HashSet<MimsArcGISFeatureService>();
        }

        [Key]
        public Guid ID { get; set; }

        [Required]
        [StringLength(100)]
        public string ArcGISServerName { get; set; }

        [Required]
        public string ArcGISServerURI { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public ServerAuthenticationMode AuthenticationMode { get; set; }

        public virtual ICollection<MimsArcGISFeatureService> FeatureServices { get; set; }
    }
}
