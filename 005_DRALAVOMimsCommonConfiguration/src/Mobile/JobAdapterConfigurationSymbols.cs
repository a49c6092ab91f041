/*
 * Carries the job adapter's line, fill and marker symbol strings, serialized in that order under
 * the job-adapter namespace; each stays null until set or read.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/JobAdapterConfiguration.xsd", Name = "Symbols")]
	public class JobAdapterConfigurationSymbols
	{
		#region Constructors
		public JobAdapterConfigurationSymbols() { }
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
