/*
 * A single tool entry: a name, an image URI, a caption, a type name, a configuration string and a
 * tooltip.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/ToolsConfiguration.xsd", Name = "Tool")]
	public class ToolsConfigurationTool
	{
		#region Constructors

		public ToolsConfigurationTool() { }

		/// <summary>
		/// Copies the six arguments as given, without checks; the parameterless constructor leaves
		/// every member null.
		/// </summary>
		public ToolsConfigurationTool(string name, string imageURI, string caption, string typeName, string configuration, string tooltip)
		{
			Name = name;
			ImageURI = imageURI;
			Caption = caption;
			TypeName = typeName;
			Configuration = configuration;
			Tooltip = tooltip;
		}
		#endregion

		#region Properties

		[DataMember(Order = 1)]
		public string Name { get; set; }

		/// <summary>
		/// ImageURI is kept as a string and is not parsed as a Uri here, so a malformed value loads
		/// without error.
		/// </summary>
		[DataMember(Order = 2)]
		public string ImageURI { get; set; }

		[DataMember(Order = 3)]
		public string Caption { get; set; }

		[DataMember(Order = 4)]
		public string TypeName { get; set; }

		[DataMember(Order = 5)]
		public string Configuration { get; set; }

		[DataMember(Order = 5)]
		public string Tooltip { get; set; }
		#endregion
	}
}
