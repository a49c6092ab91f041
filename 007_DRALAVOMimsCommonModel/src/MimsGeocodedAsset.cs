/*
 * Maps the GeocodedAssets table: an asset identifier that is required and at most 50 characters,
 * latitude and longitude as doubles, and an optional type and description.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("GeocodedAssets")]
  public class MimsGeocodedAsset
  {
    [Key]
    public Guid ID { get; set; }
    [Required]
    [StringLength(50)]
    public string AssetID { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    [StringLength(50)]
    public string AssetType { get; set; }
    [StringLength(100)]
    public string AssetDescription { get; set; }
  }
}
