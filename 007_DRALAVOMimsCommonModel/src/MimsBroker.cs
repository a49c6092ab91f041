/*
 * Entity for a broker with a name, an address, a URL flag and an XML configuration, keyed by
 * BrokerID and linked to its job types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsBrokers")]
    public class MimsBroker
    {
        public MimsBroker()
        {
            MimsJobTypes = new HashSet<MimsJobType>();
        }

        [Required]
        [StringLength(50)]
        public string BrokerName { get; set; }

        [Required]
        [StringLength(100)]
        public string BrokerURI { get; set; }

        public bool IsURL { get; set; }

        /// <summary>
        /// Maps to a column of store type xml rather than to a plain string column.
        /// </summary>
        [Column(TypeName = "xml")]
        public string BrokerConfiguration { get; set; }

        [Key]
        public Guid BrokerID { get; set; }

        public virtual ICollection<MimsJobType> MimsJobTypes { get; set; }
    }
}
