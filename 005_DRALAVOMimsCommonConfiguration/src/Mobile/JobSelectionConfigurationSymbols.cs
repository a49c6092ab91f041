/*
 * Job-selection symbol strings with the same shape as the job-adapter symbols, but in the
 * job-selection namespace, so both contracts can use the element name Symbols without clashing.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/JobSelectionConfiguration.xsd", Name = "Symbols")]
	public class JobSelectionConfigurationSymbols
	{
		#region Constructors
		public JobSelectionConfigurationSymbols() { }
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
