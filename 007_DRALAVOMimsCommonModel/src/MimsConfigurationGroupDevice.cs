/*
 * Link entity assigning one device to one configuration group through the two foreign key IDs and
 * their navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupDevices")]
    public class MimsConfigurationGroupDevice
    {
        [Key]
        public Guid ID { get; set; }

        public Guid ConfigurationGroupID { get; set; }

        public Guid DeviceID { get; set; }

        public virtual MimsConfigurationGroup ConfigurationGroup { get; set; }

        public virtual MimsDevice Device { get; set; }
    }
}
