/*
 * Maps MimsUserAssignedTicketTypesView rows, each a user and job type pair; the two Guids form a
 * composite key ordered by Column Order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsUserAssignedTicketTypesView")]
    public class MimsUserAssignedJobTypesView
    {
        [Key, Column(Order=0)]
        public Guid UserID { get; set; }

        [Key, Column("TicketTypeID",Order=1)]
        public Guid JobTypeID { get; set; }
    }
}
