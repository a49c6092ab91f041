/*
 * Root measure contract that joins a general section and a symbols section, serialized General
 * first and then Symbols.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/MeasureConfiguration.xsd", Name = "MeasureConfiguration")]
	public class MeasureConfiguration
	{
		#region Constructors
		/// <summary>
		/// Objects built with new get both sections, so neither is null. A DataContractSerializer
		/// read skips constructors, so a section missing from the XML still comes back null.
		/// </summary>
		public MeasureConfiguration()
		{
			General = new MeasureConfigurationGeneral();
			Symbols = new MeasureConfigurationSymbols();
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public MeasureConfigurationGeneral General { get; set; }

		[DataMember(Order = 2)]
		public MeasureConfigurationSymbols Symbols { get; set; }
		#endregion
	}
}
