/*
 * Settings section of the panels contract; it holds the default panel's name.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/PanelsConfiguration.xsd", Name = "Settings")]
	public class PanelsConfigurationSettings
	{
		#region Constructors
		public PanelsConfigurationSettings() { }

		/// <summary>
		/// Takes the name as given; nothing here checks that it matches any entry in
		/// PanelsConfiguration.Panels.
		/// </summary>
		public PanelsConfigurationSettings(string defaultPanelName)
		{
			DefaultPanelName = defaultPanelName;
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public string DefaultPanelName { get; set; }
		#endregion
	}
}
