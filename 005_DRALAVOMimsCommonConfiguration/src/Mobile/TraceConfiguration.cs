/*
 * Holds utility-network tracing settings: the network attribute that holds phase values, and a
 * list mapping each phase's text Value to its integer Code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Name = "TracingUtilityNetworkConfiguration", Namespace = "http://soltevo.com/schemas/mobile/TraceConfiguration.xsd")]
	public class TracingUtilityNetworkConfiguration
	{
		public TracingUtilityNetworkConfiguration()
		{
			// DataContractSerializer does not run constructors, so a document with no Phases
			// element reads back with this list null, not empty.
			this.Phases = new List<TracingUNElectricalPhase>();
		}

		[DataMember(Order = 1)]
		public string PhaseNetworkAttributeName
		{
			get;
			set;
		}

		[DataMember(Order = 2)]
		public List<TracingUNElectricalPhase> Phases
		{
			get;
			set;
		}
	}

	[DataContract(Name = "TracingUNElectricalPhase", Namespace = "http://soltevo.com/schemas/mobile/TraceConfiguration.xsd")]
	public class TracingUNElectricalPhase
	{
		[DataMember(Order = 1)]
		public string Value
		{
			get;
			set;
		}

		[DataMember(Order = 2)]
		public int Code
		{
			get;
			set;
		}
	}
}
