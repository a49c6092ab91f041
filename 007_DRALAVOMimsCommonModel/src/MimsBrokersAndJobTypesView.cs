/*
 * Maps rows of MimsBrokersAndTicketTypesView, each pairing broker fields with a job type name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsBrokersAndTicketTypesView")]
    public class MimsBrokersAndJobTypesView
    {
        /// <summary>
        /// The property name differs from the stored column, which is TicketTypeName.
        /// </summary>
        [Column("TicketTypeName")]
        [StringLength(50)]
        public string JobTypeName { get; set; }

        /// <summary>
        /// BrokerName, BrokerURI, IsURL and BrokerID together form a composite key, ordered by
        /// their Column Order values 0 to 3.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(50)]
        public string BrokerName { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(100)]
        public string BrokerURI { get; set; }

        [Key]
        [Column(Order = 2)]
        public bool IsURL { get; set; }

        [Column(TypeName = "xml")]
        public string BrokerConfiguration { get; set; }

        [Key]
        [Column(Order = 3)]
        public Guid BrokerID { get; set; }
    }
}
