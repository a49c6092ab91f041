/*
 * General tools options: the name of the default tool and a flag that controls caption text.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/ToolsConfiguration.xsd", Name = "General")]
	public class ToolsConfigurationGeneral
	{
		#region Constructors
		public ToolsConfigurationGeneral()
		{
			// New instances show captions by default; a DataContractSerializer read skips this, so
			// a missing element yields false.
			ShowCaptionText = true;
		}
		#endregion

		#region Properties
		[DataMember(Order=1)]
		public string DefaultTool { get; set; }

		[DataMember(Order = 2)]
		public bool ShowCaptionText { get; set; }
		#endregion
	}
}
