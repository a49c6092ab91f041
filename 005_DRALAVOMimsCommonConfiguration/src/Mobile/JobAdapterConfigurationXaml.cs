/*
 * Holds XAML markup for the job list, job label and jobs toolbar as plain string members, so the
 * serializer stores the markup as escaped text inside each element rather than as child XML.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/JobAdapterConfiguration.xsd", Name = "Xaml")]
	public class JobAdapterConfigurationXaml
	{
		#region Constructors
		public JobAdapterConfigurationXaml() { }
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public string JobListXaml { get; set; }
		[DataMember(Order = 2)]
		public string JobLabelXaml { get; set; }
		[DataMember(Order = 2)]
		public string JobsToolbarXaml { get; set; }
		#endregion
	}
}
