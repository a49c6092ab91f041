/*
 * Maps one row of the MimsControlledTaskRequests table: a request against a task, with its input
 * text, status, optional start and completion times, result text, submitting user and submit date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsControlledTaskRequests")]
  public class MimsControlledTaskRequest
  {
    [Key]
    public Guid ID { get; set; }
    public Guid TaskID { get; set; }
    public string RequestData { get; set; }
    public RequestStatus Status { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? CompletionDate { get; set; }
    public string ResultData { get; set; }
    public string RequestUserName { get; set; }
    public DateTime RequestSubmitDate { get; set; }

    /// <summary>
    /// Declared virtual so Entity Framework proxies can load the related task on first access when
    /// lazy loading is enabled.
    /// </summary>
    public virtual MimsControlledTask Task { get; set; }
  }
}
