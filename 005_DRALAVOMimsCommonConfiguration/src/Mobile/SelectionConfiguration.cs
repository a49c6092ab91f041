/*
 * Root selection contract holding a tool section and an extension section; neither is created
 * here, so both stay null until assigned or read.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SelectionConfiguration.xsd", Name = "SelectionConfiguration")]
	public class SelectionConfiguration
	{
		#region Constructors
		public SelectionConfiguration() { }
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public SelectionConfigurationTool Tool { get; set; }

		[DataMember(Order = 2)]
		public SelectionConfigurationExtension Extension { get; set; }
		#endregion
	}
}
