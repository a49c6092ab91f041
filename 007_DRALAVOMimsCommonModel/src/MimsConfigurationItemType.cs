/*
 * Entity for a kind of configuration item, with a required display name and file name, listing the
 * items of that kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationItemType")]
    public class MimsConfigurationItemType
    {
        public MimsConfigurationItemType()
        {
            // Starts empty, so items can be added to a new type.
            MimsConfigurationItems = new HashSet<MimsConfigurationItem>();
        }

        public Guid ID { get; set; }

        [Required]
        [StringLength(50)]
        public string DisplayName { get; set; }

        [Required]
        [StringLength(100)]
        public string Filename { get; set; }

        public virtual ICollection<MimsConfigurationItem> MimsConfigurationItems { get; set; }
    }
}
