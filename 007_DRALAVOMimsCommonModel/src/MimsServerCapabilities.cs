/*
 * A plain settings object, not a mapped table, that MimsServerConfiguration.Capabilities stores as
 * JSON text; properties absent from the stored JSON keep the defaults this constructor sets.
 */
namespace DRALAVO.Mims.Common.Model
{
    public class MimsServerCapabilities
    {
        public MimsServerCapabilities()
        {
            SupportsArcGISDesktop = false;
            SupportsArcGISPro = false;
        }

        public bool SupportsArcGISDesktop { get; set; }

        public bool SupportsArcGISPro { get; set; }

        public string ArcGISDesktopVersion { get; set; }

        public string ArcGISProVersion { get; set; }

        public string MimsVersion { get; set; }

        public double MimsDatabaseVersion { get; set; }

        public string OsVersion { get; set; }

        public string ProcessUser { get; set; }

        public bool RunningAsActualUser { get; set; }
    }
}
