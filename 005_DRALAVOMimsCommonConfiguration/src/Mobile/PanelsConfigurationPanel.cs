/*
 * One panel entry: a name, a configuration string and a type name, written in that order.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/PanelsConfiguration.xsd", Name = "Panel")]
	public class PanelsConfigurationPanel
	{
		#region Constructors
		public PanelsConfigurationPanel() { }
		/// <summary>
		/// Stores the three arguments as given, with no null or empty checks; the parameterless
		/// constructor leaves all three members null.
		/// </summary>
		public PanelsConfigurationPanel(string name, string configuration, string typeName)
		{
			Name = name;
			Configuration = configuration;
			TypeName = typeName;
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public string Name { get; set; }

		[DataMember(Order = 2)]
		public string Configuration { get; set; }

		[DataMember(Order = 3)]
		public string TypeName { get; set; }
		#endregion
	}
}
