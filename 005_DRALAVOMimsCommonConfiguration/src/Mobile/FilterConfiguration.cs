/*
 * Defines search filters. Each filter names a primary layer and field, further filter layers with
 * their fields, a minimum input length and a row limit. Point and line display settings form a
 * separate contract. The filters sit in an ObservableCollection, which raises change notifications
 * when items are added or removed after loading.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mims/client/FilterConfiguration.xsd", Name = "FilterConfiguration")]
    public sealed class FilterConfiguration
    {
        /// <summary>
        /// No constructor creates the collection, so Filters is null until it is set or read from a
        /// document that contains it.
        /// </summary>
        [DataMember(Order = 1, Name = "Filters")]
        public ObservableCollection<FilterElement> Filters { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mims/client/FilterConfiguration.xsd", Name = "DisplaySettings")]
    public sealed class FilterDisplaySettingsElement
    {
        /// <summary>
        /// The defaults of 12 and 5 apply to instances built in code. DataContractSerializer skips
        /// field initializers, so a document that omits PointSize or LineWidth yields 0.
        /// </summary>
        private int _pointSize = 12;
        private int _lineWidth = 5;

        [DataMember(Order = 1, Name = "PointStyle")]
        public string PointStyle { get; set; }

        [DataMember(Order = 2, Name="PointSize")]
        public int PointSize { get { return _pointSize; } set { _pointSize = value; } }

        [DataMember(Order = 3, Name="LineWidth")]
        public int LineWidth { get { return _lineWidth; } set { _lineWidth = value; } }
    }

    [DebuggerDisplay("{Name}")]
    [DataContract(Namespace = "http://soltevo.com/schemas/mims/client/FilterConfiguration.xsd", Name = "Filter")]
    public sealed class FilterElement
    {
        private int _maximumRows;

        [DataMember(Order = 1, Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Neither MinimumCharacters nor MaximumRows is marked required, so an absent element reads
        /// as 0.
        /// </summary>
        [DataMember(Order = 2, Name = "MinimumCharacters")]
        public int MinimumCharacters { get; set; }

        [DataMember(Order = 3, Name = "MaximumRows")]
        public int MaximumRows { get { return _maximumRows; } set { _maximumRows = value; } }

        [DataMember(Order = 4, Name = "PrimaryLayer")]
        public FilterPrimaryLayerElement PrimaryLayer { get; set; }

        [DataMember(Order = 5, Name = "FilterLayers")]
        public List<FilterLayerElement> FilterLayers { get; set; }
    }

    [DebuggerDisplay("{LayerName}")]
    [DataContract(Namespace = "http://soltevo.com/schemas/mims/client/FilterConfiguration.xsd", Name = "FilterLayer")]
    public sealed class FilterLayerElement
    {
        [DataMember(Order = 1, Name = "LayerName")]
        public string LayerName { get; set; }

        [DataMember(Order = 2, Name = "FieldName")]
        public string FieldName { get; set; }
    }

    [DebuggerDisplay("{LayerName}")]
    [DataContract(Namespace = "http://soltevo.com/schemas/mims/client/FilterConfiguration.xsd", Name = "PrimaryLayer")]
    public sealed class FilterPrimaryLayerElement
    {
        [DataMember(Order = 1, Name = "LayerName")]
        public string LayerName { get; set; }

        [DataMember(Order = 2, Name = "FieldName")]
        public string FieldName { get; set; }
    }
}
