using System.ComponentModel;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    /// <summary>
    /// The kind of a basemap, from its file extension or URL.
    /// </summary>
    public enum BasemapType
    {
        None,
        [Description("Mobile Map Package")]
        MobileMapPackage,
        [Description("Tile Package")]
        TilePackage,
        [Description("Vector Tile Package")]
        VectorTilePackage,
        [Description("Online Basemap")]
        OnlineBasemap
    }
}
