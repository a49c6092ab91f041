/*
 * A group of tools with its settings. The constructor supplies fresh default settings and an empty
 * tool list, so new groups never hold null, and tools keep their list order when serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/ToolsConfiguration.xsd", Name = "Group")]
	public class ToolsConfigurationGroup
	{
		#region Constructors
		public ToolsConfigurationGroup()
		{
			Settings = new ToolsConfigurationGroupSettings();
			Tools = new List<ToolsConfigurationTool>();
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public ToolsConfigurationGroupSettings Settings { get; set; }

		[DataMember(Order = 2)]
		public List<ToolsConfigurationTool> Tools { get; set; }
		#endregion
	}
}
