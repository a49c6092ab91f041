/*
 * Entity mapped to the MimsAVLConfiguration table that names a geodatabase connection file, the
 * tables for current and historical locations, and the columns holding latitude, longitude, date,
 * device and user name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsAVLConfiguration")]
    public class MimsAVLConfiguration
    {
        [Key]
        public Guid ID { get; set; }

        [StringLength(250)]
        public string GeodatabaseConnectionFile { get; set; }

        /// <summary>
        /// Nullable, so a row can leave this choice unset rather than false.
        /// </summary>
        public bool? EditInTransaction { get; set; }

        [StringLength(250)]
        public string CurrentLocationTableName { get; set; }

        [StringLength(250)]
        public string HistoricalLocationsTableName { get; set; }

        [StringLength(50)]
        public string LatitudeColumnName { get; set; }

        [StringLength(50)]
        public string LongitudeColumnName { get; set; }

        [StringLength(50)]
        public string DateColumnName { get; set; }

        [StringLength(50)]
        public string DeviceColumnName { get; set; }

        [StringLength(50)]
        public string UserNameColumnName { get; set; }
    }
}
