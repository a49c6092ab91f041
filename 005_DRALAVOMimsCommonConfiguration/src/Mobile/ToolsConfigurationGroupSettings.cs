/*
 * Display settings for one tool group: a name, an image size and a justification string.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/ToolsConfiguration.xsd", Name = "Settings")]
	public class ToolsConfigurationGroupSettings
	{
		#region Constructors
		/// <summary>
		/// Defaults are an image size of 64 and "left" justification; neither value is range- or
		/// spelling-checked here, and Name stays null.
		/// </summary>
		public ToolsConfigurationGroupSettings()
		{
			ImageSize = 64;
			Justification = "left";
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public string Name { get; set; }

		[DataMember(Order = 2)]
		public int ImageSize { get; set; }

		[DataMember(Order = 3)]
		public string Justification { get; set; }
		#endregion
	}
}
