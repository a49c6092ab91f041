/*
 * Tool part of the selection contract, holding a single fill symbol string that stays null until
 * it is assigned or loaded.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SelectionConfiguration.xsd", Name = "Tool")]
	public class SelectionConfigurationTool
	{
		#region Constructors

		public SelectionConfigurationTool() { }
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public string FillSymbol { get; set; }
		#endregion
	}
}
