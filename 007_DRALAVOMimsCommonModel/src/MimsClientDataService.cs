/*
 * Entity for a named client data service and its address, both required; the name is limited to 50
 * characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsClientDataServices")]
    public class MimsClientDataService
    {
        [Key]
        public Guid ID { get; set; }

        [Required]
        [StringLength(50)]
        public string ClientServiceName { get; set; }

        [Required]
        public string ClientServiceURI { get; set; }
    }
}
