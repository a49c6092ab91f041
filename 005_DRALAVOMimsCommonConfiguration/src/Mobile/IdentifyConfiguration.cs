/*
 * Configures the identify tool with general search limits, the tool's line symbol, graphics
 * symbols for results, and per-layer settings. Each layer names a display field and an optional
 * field list. The field list has its own collection contract, so each entry is written as a Field
 * element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/IdentifyConfiguration.xsd", Name= "IdentifyConfiguration")]
    public class IdentifyConfiguration
    {
        public IdentifyConfiguration()
        {
        }

        [DataMember(Order = 1)]
        public IdentifyConfigurationGeneral General { get; set; }

        [DataMember(Order = 2)]
        public IdentifyConfigurationTool Tool { get; set; }

        [DataMember(Order = 3)]
        public IdentifyConfigurationGraphics Graphics { get; set; }

        [DataMember(Order = 4)]
        public IList<IdentifyConfigurationLayer> Layers { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/IdentifyConfiguration.xsd", Name = "General")]
    public class IdentifyConfigurationGeneral
    {
        [DataMember(Order = 1)]
        public double MaximumSearchScale { get; set; }

        /// <summary>
        /// MaxResultsPerLayer and AutoSearch are nullable and optional, so an absent element reads
        /// as null, which is distinct from 0 or false.
        /// </summary>
        [DataMember(Order = 2, IsRequired = false)]
        public int? MaxResultsPerLayer { get; set; }

        [DataMember(Order = 3, IsRequired = false)]
        public bool? AutoSearch { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/IdentifyConfiguration.xsd", Name = "Tool")]
    public class IdentifyConfigurationTool
    {
        public IdentifyConfigurationTool()
        {
        }

        [DataMember(Order = 1)]
        public string LineSymbol { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/IdentifyConfiguration.xsd", Name = "Graphics")]
    public class IdentifyConfigurationGraphics
    {
        public IdentifyConfigurationGraphics()
        {
        }

        [DataMember(Order = 1)]
        public string LineSymbol { get; set; }

        [DataMember(Order = 2)]
        public string FillSymbol { get; set; }

        [DataMember(Order = 3)]
        public string MarkerSymbol { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/IdentifyConfiguration.xsd", Name = "Layer")]
    public class IdentifyConfigurationLayer
    {
        public IdentifyConfigurationLayer()
        {
        }

        public IdentifyConfigurationLayer(string name)
        {
            Name = name;
            Fields = new FieldList();
        }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string DisplayFieldName { get; set; }

        /// <summary>
        /// EmitDefaultValue=false skips writing Fields when it is null. A layer made with the
        /// parameterless constructor is written without Fields, while one made from a name writes
        /// an empty Fields element.
        /// </summary>
        [DataMember(Order = 3, IsRequired = false, Name = "Fields", EmitDefaultValue = false)]
        public FieldList Fields { get; set; }
    }

    /// <summary>
    /// Subclassing List&lt;string&gt; under CollectionDataContract sets the item element name to
    /// Field instead of the default string.
    /// </summary>
    [CollectionDataContract(Namespace = "http://soltevo.com/schemas/mobile/IdentifyConfiguration.xsd", ItemName = "Field")]
    public class FieldList : List<string>
    {
        public FieldList()
        {
        }
    }
}
