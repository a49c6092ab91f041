/*
 * Link entity placing a basemap in a configuration group, where Sequence gives its position among
 * that group's basemaps; ID is the key by naming convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupBasemaps")]
    public class MimsConfigurationGroupBasemap
    {
        public Guid ID { get; set; }

        public Guid GroupID { get; set; }

        public Guid BasemapID { get; set; }

        public int Sequence { get; set; }

        public virtual MimsConfigurationGroup ConfigurationGroup { get; set; }

        public virtual MimsBasemap Basemap { get; set; }
    }
}
