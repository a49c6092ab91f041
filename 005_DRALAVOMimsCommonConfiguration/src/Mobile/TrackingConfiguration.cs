/*
 * Holds GPS track logging settings: a required log folder, plus an optional save interval, number
 * of intervals per log file and extension type.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Name = "TrackingConfiguration", Namespace = "http://soltevo.com/schemas/mobile/TrackingConfiguration.xsd")]
	public sealed class TrackingConfiguration
	{
		public TrackingConfiguration()
		{
		}

		[DataMember(Order = 1, IsRequired = true, Name = "TrackLogFolder")]
		public string TrackLogFolder { get; set; }

		/// <summary>
		/// The element is named SaveIntervalInMinutes; with EmitDefaultValue false a value of 0 is
		/// left out on write, and a missing element reads back as 0.
		/// </summary>
		[DataMember(Order = 2, IsRequired = false, EmitDefaultValue = false, Name = "SaveIntervalInMinutes")]
		public int SaveInterval { get; set; }

		[DataMember(Order = 3, IsRequired = false, EmitDefaultValue = false, Name = "SaveIntervalsPerLogFile")]
		public int IntervalCountPerFile { get; set; }

		[DataMember(Order = 4, IsRequired = false, EmitDefaultValue = false, Name = "GpsExtensionType")]
		public string GpsExtensionType { get; set; }
	}
}
