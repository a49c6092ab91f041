/*
 * Maps the MimsDatabaseConnection table: a named connection string paired with a database path,
 * all three text columns required and capped at 500, 250 and 50 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsDatabaseConnection")]
  public class MimsDatabaseConnection
  {
    [Key]
    public Guid ID { get; set; }
    [Required]
    [StringLength(500)]
    public string ConnectionString { get; set; }
    [Required]
    [StringLength(250)]
    public string DatabasePath { get; set; }
    [Required]
    [StringLength(50)]
    public string Name { get; set; }
  }
}
