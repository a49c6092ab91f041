/*
 * Describes one map layer for the runtime contract, together with the list of child-layer names
 * under it. Its twelve members serialize in a fixed order. The last three set EmitDefaultValue to
 * false, so a null ImageFormat, ChildLayers or Configuration is left out of the XML. The
 * parameterless constructor gives every member except Configuration a non-null default, and the
 * four-argument constructor chains to it before it overwrites ID, Name, URL and Type.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DebuggerDisplay("{Name}")]
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/RuntimeConfiguration.xsd", Name = "Layer")]
	public class RuntimeConfigurationLayer
	{
		#region Properties

		[DataMember(Order = 1)]
		public Guid ID { get; set; }

		[DataMember(Order = 2)]
		public string Name { get; set; }

		[DataMember(Order = 3)]
		public string URL { get; set; }

		[DataMember(Order = 4)]
		public LayerType Type { get; set; }

		[DataMember(Order = 5)]
		public string PresentationItemPortalId { get; set; }

		[DataMember(Order = 6)]
		public string MapTip { get; set; }

		[DataMember(Order = 7, IsRequired = false, Name = "MaximumRecords")]
		public int MaximumRecords { get; set; }

		[DataMember(Order = 8, IsRequired = false, Name = "MinimumScale")]
		public double MinimumScale { get; set; }

		[DataMember(Order = 9, IsRequired = false, Name = "MaximumScale")]
		public double MaximumScale { get; set; }
		/// <summary>
		/// Only null counts as the default for a string, so the string.Empty set by the constructor
		/// still writes an empty ImageFormat element.
		/// </summary>
		[DataMember(Order = 10, IsRequired = false, Name = "ImageFormat", EmitDefaultValue = false)]
		public string ImageFormat { get; set; }
		#endregion
		
		#region ChildLayers
		[DataMember(Order = 11, IsRequired = false, Name = "ChildLayers", EmitDefaultValue = false)]
		public ChildLayerList ChildLayers { get; set; }
		#endregion

		#region Configuration
		[DataMember(Order = 12, IsRequired = false, Name = "Configuration", EmitDefaultValue = false)]
		public string Configuration { get; set; }
		#endregion

		#region Constructors
		public RuntimeConfigurationLayer()
		{
			ID = Guid.Empty;
			Name = string.Empty;
			URL = string.Empty;
			Type = LayerType.ImageService;
			MapTip = string.Empty;
			MaximumRecords = 0;
			MinimumScale = 0;
			MaximumScale = 0;
			ImageFormat = string.Empty;
			// Because this starts as an empty list, new layers write an empty ChildLayers element;
			// setting it to null removes that element.
			ChildLayers = new ChildLayerList();
			PresentationItemPortalId = string.Empty;
		}

		/// <summary>
		/// Chaining to this() keeps the scale, record-count and child-list defaults, so only the
		/// four passed values differ from a blank layer.
		/// </summary>
		public RuntimeConfigurationLayer(Guid id, string name, string url, LayerType type)
			: this()
		{
			ID = id;
			Name = name;
			URL = url;
			Type = type;
			PresentationItemPortalId = string.Empty;
		}
		#endregion
	}
	
	/// <summary>
	/// Child layers are plain strings, each written as a Layer element inside ChildLayers; nothing
	/// here resolves what they refer to.
	/// </summary>
	[CollectionDataContract(Namespace = "http://configschemas.example/schemas/mobile/RuntimeConfiguration.xsd", Name = "ChildLayers", ItemName = "Layer")]
	public class ChildLayerList : System.Collections.ObjectModel.Collection<string>
	{
		#region Constructors
		public ChildLayerList()
		{
		}
		#endregion
	}
}
