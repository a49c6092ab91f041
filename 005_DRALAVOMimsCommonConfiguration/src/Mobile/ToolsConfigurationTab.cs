/*
 * Named tab holding an ordered list of tool groups, serialized as Name and then Groups.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	/// <summary>
	/// Tab holding tool groups; no other type refers to it.
	/// </summary>
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/ToolsConfiguration.xsd", Name = "Tab")]
	public class ToolsConfigurationTab
	{
		#region Constructors
		/// <summary>
		/// Groups starts empty rather than null, so groups can be added at once; each entry is a
		/// full ToolsConfigurationGroup with its own settings and tools.
		/// </summary>
		public ToolsConfigurationTab()
		{
			Groups = new List<ToolsConfigurationGroup>();
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public string Name { get; set; }

		[DataMember(Order = 2)]
		public List<ToolsConfigurationGroup> Groups { get; set; }
		#endregion
	}
}
