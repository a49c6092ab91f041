/*
 * Holds the job adapter's general settings as a data contract; its one member, MaximumZoomScale,
 * is a whole number that stays 0 until set.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/JobAdapterConfiguration.xsd", Name = "General")]
	public class JobAdapterConfigurationGeneral
	{
		#region Constructors
		public JobAdapterConfigurationGeneral() {}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public long MaximumZoomScale { get; set; }
		#endregion
	}
}
