/*
 * Stores the measure tool's line, fill, marker and label styles as strings. Nothing here parses or
 * checks that text, so any stored string is written back as escaped element content.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/MeasureConfiguration.xsd", Name = "Symbols")]
	public class MeasureConfigurationSymbols
	{
		#region Constructors
		public MeasureConfigurationSymbols() { }
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public string LineJson { get; set; }

		[DataMember(Order = 2)]
		public string FillJson { get; set; }

		[DataMember(Order = 3)]
		public string MarkerJson { get; set; }
		
		[DataMember(Order = 4)]
		public string LabelJson { get; set; }
		#endregion
	}
}
