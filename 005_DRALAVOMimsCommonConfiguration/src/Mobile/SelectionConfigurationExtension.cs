/*
 * Extension part of the selection contract, with line, fill and marker symbol strings in that
 * order; each is null until set and is stored without any format check.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SelectionConfiguration.xsd", Name = "Extension")]
	public class SelectionConfigurationExtension
	{
		#region Constructors
		public SelectionConfigurationExtension() { }
		#endregion

		#region Properties

		[DataMember(Order = 1)]
		public string LineSymbol { get; set; }
		[DataMember(Order = 2)]
		public string FillSymbol { get; set; }
		[DataMember(Order = 3)]
		public string MarkerSymbol { get; set; }
		#endregion
	}
}
