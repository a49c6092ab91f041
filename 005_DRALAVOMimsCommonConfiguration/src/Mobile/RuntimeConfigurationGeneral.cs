/*
 * General map settings for the runtime contract. The background color and full-extent layer name
 * are free strings that nothing here checks.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/RuntimeConfiguration.xsd", Name = "General")]
	public class RuntimeConfigurationGeneral
	{
		#region Constructors
		public RuntimeConfigurationGeneral()
		{
			// Objects built with new use 1000 as the zoom scale. A DataContractSerializer read
			// does not run this constructor, so a missing element yields 0.
			DefaultZoomScale = 1000.0d;
		}
		#endregion

		#region Properties Mobile
		[DataMember(Order = 1)]
		public string BackgroundColor { get; set; }

		[DataMember(Order = 2)]
		public string FullExtentLayerName { get; set; }

		[DataMember(Order = 3)]
		public double DefaultZoomScale { get; set; }
		#endregion
	}
}
