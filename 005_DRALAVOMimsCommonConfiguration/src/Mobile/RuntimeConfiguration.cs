/*
 * Root runtime map contract: a general section, an ordered list of layers and a separate basemap
 * layer, serialized in that order.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/RuntimeConfiguration.xsd", Name = "RuntimeConfiguration")]
	public class RuntimeConfiguration
	{
		#region Constructors
		/// <summary>
		/// General and Layers are created here so callers can add layers at once. Basemap is left
		/// null, and with the default EmitDefaultValue a null Basemap is still written as a nil
		/// element.
		/// </summary>
		public RuntimeConfiguration()
		{
			General = new RuntimeConfigurationGeneral();
			Layers = new System.Collections.Generic.List<RuntimeConfigurationLayer>();
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public RuntimeConfigurationGeneral General { get; set; }

		[DataMember(Order = 2)]
		public System.Collections.Generic.List<RuntimeConfigurationLayer> Layers { get; set; }

		[DataMember(Order = 3)]
		public RuntimeConfigurationLayer Basemap { get; set; }
		#endregion
	}
}
