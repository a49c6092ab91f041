/*
 * Empty general section of the measure contract; serializing it writes an empty General element in
 * the measure namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/MeasureConfiguration.xsd", Name = "General")]
	public class MeasureConfigurationGeneral
	{
		#region Constructors
		public MeasureConfigurationGeneral() { }
		#endregion
	}
}
