/*
 * Root panels contract made of a Settings section that names the default panel and a list of panel
 * entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/PanelsConfiguration.xsd", Name = "PanelsConfiguration")]
	public class PanelsConfiguration
	{
		#region Constructors
		/// <summary>
		/// Only Panels is created here, so Settings stays null until it is assigned; code that
		/// reads DefaultPanelName must check Settings first.
		/// </summary>
		public PanelsConfiguration()
		{
			Panels = new List<PanelsConfigurationPanel>();
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public PanelsConfigurationSettings Settings { get; set; }

		[DataMember(Order = 2)]
		public List<PanelsConfigurationPanel> Panels { get; set; }
		#endregion
	}
}
