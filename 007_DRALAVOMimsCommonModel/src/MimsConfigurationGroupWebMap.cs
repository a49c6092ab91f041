/*
 * Link entity placing a web map in a configuration group, with a sequence, an offline flag and
 * optional preplanned area and portal item identifiers of up to 50 characters each.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupWebMaps")]
    public class MimsConfigurationGroupWebMap
    {
        public Guid ID { get; set; }

        public Guid GroupID { get; set; }

        public Guid WebMapID { get; set; }

        [StringLength(50)]
        public string PrePlannedAreaID { get; set; }

        [StringLength(50)]
        public string PrePlannedAreaName { get; set; }

        [StringLength(50)]
        public string PresentationItemPortalId { get; set; }

        public bool MakeAvailableOffline { get; set; }

        public int Sequence { get; set; }

        public virtual MimsConfigurationGroup Group { get; set; }

        public virtual MimsWebMap WebMap { get; set; }
    }
}
