/*
 * Configures hyperlinks from map features. It holds an interface block with a symbol and view type
 * names, a list of layers whose fields carry a type, command and arguments, and a cap on the
 * feature count. The constructor fills the layer list and the cap only for objects built in code.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/HyperlinksConfiguration.xsd", Name = "HyperlinksConfiguration")]
    public sealed class HyperlinksConfiguration
    {
        /// <summary>
        /// Declared static readonly rather than const, so other assemblies read the current value
        /// at run time instead of a copied constant.
        /// </summary>
        public static readonly int DefaultMaxFeatureCount = 1000;

        public HyperlinksConfiguration()
        {
            Layers = new List<HyperlinkLayerConfiguration>();
            MaxFeatureCount = DefaultMaxFeatureCount;
        }

        [DataMember(Order = 1, Name = "Interface")]
        public HyperlinksInterfaceConfiguration Interface { get; set; }

        [DataMember(Order = 2, Name = "Layers")]
        public List<HyperlinkLayerConfiguration> Layers { get; set; }

        /// <summary>
        /// Optional in the document. Because DataContractSerializer skips the constructor, an
        /// omitted MaxFeatureCount reads as 0, not 1000.
        /// </summary>
        [DataMember(Order = 3, IsRequired = false, Name = "MaxFeatureCount")]
        public int MaxFeatureCount { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/HyperlinksConfiguration.xsd", Name="Interface")]
    public sealed class HyperlinksInterfaceConfiguration
    {
        [DataMember(Order = 1, Name = "LineSymbol")]
        public string LineSymbol { get; set; }

        [DataMember(Order = 2, Name = "SelectionViewTypeName")]
        public string SelectionViewTypeName { get; set; }

        /// <summary>
        /// Shares Order 2 with SelectionViewTypeName, and ties are ordered alphabetically, so
        /// NavigatorTypeName is written and expected first.
        /// </summary>
        [DataMember(Order = 2, Name = "NavigatorTypeName")]
        public string NavigatorTypeName { get; set; }
    }

    [DebuggerDisplay("{Name}")]
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/HyperlinksConfiguration.xsd", Name = "Layer")]
    public sealed class HyperlinkLayerConfiguration
    {
        public HyperlinkLayerConfiguration()
        {
            Fields = new List<HyperlinksFieldConfiguration>();
        }

        [DataMember(Order = 1, Name = "Name")]
        public string Name { get; set; }

        [DataMember(Order = 2, Name = "Fields")]
        public List<HyperlinksFieldConfiguration> Fields { get; set; }
    }

    [DebuggerDisplay("{Name}")]
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/HyperlinksConfiguration.xsd", Name = "Field")]
    public sealed class HyperlinksFieldConfiguration
    {
        [DataMember(Order = 1, Name = "Name")]
        public string Name { get; set; }

        [DataMember(Order = 2, Name = "Type")]
        public string Type { get; set; }

        [DataMember(Order = 3, Name = "Command")]
        public string Command { get; set; }

        /// <summary>
        /// Args is a single string, and no splitting happens here.
        /// </summary>
        [DataMember(Order = 4, Name = "Args")]
        public string Args { get; set; }
    }
}
