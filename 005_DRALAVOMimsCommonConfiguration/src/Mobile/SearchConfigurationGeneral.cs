/*
 * General search options. With no constructor, KeyStrokeDelay, ZoomScale and
 * MaxRowsToRequireTwoCharSearch all start at 0.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SearchConfiguration.xsd", Name = "General")]
	public class SearchConfigurationGeneral
	{

		[DataMember(Order = 1)]
		public int KeyStrokeDelay { get; set; }

		[DataMember(Order = 2)]
		public double ZoomScale { get; set; }

		[DataMember(Order = 3)]
		public int MaxRowsToRequireTwoCharSearch { get; set; }

		/// <summary>
		/// Because MaxResults is nullable, it can hold no value, which is distinct from a limit of
		/// 0.
		/// </summary>
		[DataMember(Order = 4, IsRequired = false)]
		public int? MaxResults { get; set; }
	}
}
