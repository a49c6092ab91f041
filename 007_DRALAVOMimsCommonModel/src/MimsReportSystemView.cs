using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsReportSystemView")]
    public class MimsReportSystemView
    {
        [StringLength(50)]
        [Column("TicketTypeName")]
        public string JobTypeName { get; set; }

        /// <summary>
        /// Status is the key of this view, so rows sharing a status map to a single entity.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Status { get; set; }

        [StringLength(100)]
        public string UserName { get; set; }

        public int? Count { get; set; }
    }
}
