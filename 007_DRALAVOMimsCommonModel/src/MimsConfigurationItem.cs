/*
 * Entity holding a configuration string for a given item type, along with last update details and
 * group links; Clone copies it under a new ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationItem")]
    public class MimsConfigurationItem : ICloneable
    {
        public MimsConfigurationItem()
        {
            // Each new instance gets a fresh ID at once, so it never starts as Guid.Empty.
            ID = Guid.NewGuid();
            GroupItems = new HashSet<MimsConfigurationGroupItem>();
        }

        public Guid ID { get; set; }

        public Guid TypeID { get; set; }

        [Required]
        public string Configuration { get; set; }

        public DateTime LastUpdateDate { get; set; }

        public string LastUpdateUserName { get; set; }

        public virtual ICollection<MimsConfigurationGroupItem> GroupItems { get; set; }

        public virtual MimsConfigurationItemType Type { get; set; }

        /// <summary>
        /// Builds a new item with a new ID that shares TypeID, Configuration and the same Type
        /// object; its update date stays at the default, its user name stays null and its group
        /// links start empty.
        /// </summary>
        public object Clone()
        {
            return new MimsConfigurationItem
            {
                ID = Guid.NewGuid(),
                TypeID = TypeID,
                Configuration = Configuration,
                Type = Type
            };
        }
    }
}
