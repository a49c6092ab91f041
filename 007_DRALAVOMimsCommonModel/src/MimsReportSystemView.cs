using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsReportSystemView")]
    public class MimsReportSystemView
    {
        [Key]
        [StringLength(50)]
        [Column("TicketTypeName", Order = 1)]
        public string JobTypeName { get; set; }

        /// <summary>
        /// Status, job type and user name together are the key of this view, so each row maps to
        /// its own entity.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Status { get; set; }

        [Key]
        [Column(Order = 2)]
        [StringLength(100)]
        public string UserName { get; set; }

        public int? Count { get; set; }
    }
}
