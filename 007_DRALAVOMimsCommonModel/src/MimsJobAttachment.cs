/*
 * Maps a job attachment in MimsTicketAttachment, with a name, a URI of up to 500 characters, raw
 * bytes, a last update time and an optional ActionID linking it to an action.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsTicketAttachment")]
  public class MimsJobAttachment
  {
    [Key]
    public Guid ID { get; set; }
    [StringLength(100)]
    public string Name { get; set; }
    [StringLength(500)]
    public string AttachmentURI { get; set; }
    public byte[] Attachment { get; set; }
    public Guid? ActionID { get; set; }
    public DateTime? LastUpdateDate { get; set; }

    public virtual MimsJobAction Action { get; set; }
  }
}
