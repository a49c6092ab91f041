/*
 * Root tools contract: general options plus five tool groups (main left, main center, main right,
 * map and hidden), each with its own settings and tool list.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/ToolsConfiguration.xsd", Name = "ToolsConfiguration")]
	public class ToolsConfiguration
	{
		#region Constructors
		/// <summary>
		/// Each group gets its own instance, so changing MainLeft never changes MainCenter. A
		/// DataContractSerializer read skips this constructor, so any group missing from the XML
		/// stays null.
		/// </summary>
		public ToolsConfiguration()
		{
			General = new ToolsConfigurationGeneral();
			MainLeft = new ToolsConfigurationGroup();
			MainCenter = new ToolsConfigurationGroup();
			MainRight = new ToolsConfigurationGroup();
			Map = new ToolsConfigurationGroup();
			Hidden = new ToolsConfigurationGroup();
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public ToolsConfigurationGeneral General { get; set; }


		[DataMember(Order = 2)]
		public ToolsConfigurationGroup MainLeft { get; set; }

		[DataMember(Order = 3)]
		public ToolsConfigurationGroup MainCenter { get; set; }

		[DataMember(Order = 4)]
		public ToolsConfigurationGroup MainRight { get; set; }

		[DataMember(Order = 5)]
		public ToolsConfigurationGroup Map { get; set; }

		[DataMember(Order = 6)]
		public ToolsConfigurationGroup Hidden { get; set; }
		#endregion
	}
}
