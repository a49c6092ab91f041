/*
 * Root contract listing search controls. The constructor creates the list, so new instances start
 * with zero controls instead of null and callers can add to it directly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SearchControlsConfiguration.xsd", Name = "SearchControlsConfiguration")]
	public class SearchControlsConfiguration
	{
		#region Constructors
		public SearchControlsConfiguration() 
		{
			Controls = new List<SearchControlsConfigurationControl>();
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public List<SearchControlsConfigurationControl> Controls { get; set; }
		#endregion
	}
}
