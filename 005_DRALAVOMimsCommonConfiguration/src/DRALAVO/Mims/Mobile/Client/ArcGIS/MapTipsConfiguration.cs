using System.Runtime.Serialization;
using System.Collections.Generic;

namespace DRALAVO.Mims.Mobile.Client.ArcGIS
{
    /// <summary>
    /// DataContract for MapTip Configuration
    /// </summary>
    [DataContract(Name = "MapTipsConfiguration", Namespace = "http://soltevo.com/schemas/mobile/MapTipsConfiguration.xsd")]
    public class MapTipsConfiguration
    {
        /// <summary>
        /// Starts with an empty list so a new instance, or one whose file has no map tips, can be
        /// enumerated without a null check.
        /// </summary>
        public MapTipsConfiguration()
        {
            this.MapTips = new List<MapTipsConfigurationMapTip>();
        }

        /// <summary>
        /// Map Tips Configuration Providers
        /// </summary>
        [DataMember(Order = 1)]
        public List<MapTipsConfigurationMapTip> MapTips { get; set; }
    }

    /// <summary>
    /// Map Tip used to display
    /// </summary>
    [DataContract(Name = "MapTip", Namespace = "http://soltevo.com/schemas/mobile/MapTipsConfiguration.xsd")]
    public class MapTipsConfigurationMapTip
    {
        /// <summary>
        /// MapTip Configuration
        /// </summary>
        public MapTipsConfigurationMapTip(string name, string layerName, string layerId, string bindingColumn, string url)
        {
            // The name parameter is accepted but never stored; only the layer name, ID column,
            // binding column and URL are kept.
            this.LayerName = layerName;
            this.LayerID = layerId;
            this.BindingColumn = bindingColumn;
            this.URL = url;
        }

        /// <summary>
        /// Parameterless constructor for serializers and object initializers; every property stays
        /// null until set.
        /// </summary>
        public MapTipsConfigurationMapTip()
        {
        }

        /// <summary>
        /// Layer name this map tip applies to
        /// </summary>
        [DataMember(Order = 1)]
        public string LayerName { get; set; }

        /// <summary>
        /// Column used as the unique ID
        /// </summary>
        [DataMember(Order = 2)]
        public string LayerID { get; set; }

        /// <summary>
        /// Column used to bind to the URL
        /// </summary>
        [DataMember(Order = 3)]
        public string BindingColumn { get; set; }

        /// <summary>
        /// Map Tip URL
        /// </summary>
        [DataMember(Order = 4)]
        public string URL { get; set; }
    }
}
