namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    using System.Runtime.Serialization;

    /// <summary>
    /// EnumMember values make the serialized text the numbers, so renaming members keeps stored
    /// files valid but changing a value breaks them.
    /// </summary>
    [DataContract]
    public enum LayerType
    {
        [EnumMember(Value = "1")]
        LocalTiledLayer = 1,

        [EnumMember(Value = "2")]
        ImageService = 2,

        [EnumMember(Value = "3")]
        OnlineTiledLayer = 3,

        [EnumMember(Value = "6")]
        SqliteGeodatabase = 6,

        [EnumMember(Value = "7")]
        OnlineWebMap = 7,

        [EnumMember(Value = "8")]
        MobileMapPackage = 8,

        [EnumMember(Value = "9")]
        OnlineBasemap = 9,

        [EnumMember(Value = "10")]
        LocalBasemap = 10,

        [EnumMember(Value = "11")]
        WmsLayer = 11,
        
        [EnumMember(Value = "12")]
        RasterLayer = 12,

        /// <summary>
        /// The numbering has gaps at 4, 5 and 13; reusing them would clash with nothing here,
        /// but stored files map by these exact numbers.
        /// </summary>
        [EnumMember(Value = "14")]
        OfflineWebMap = 14
    }
}
