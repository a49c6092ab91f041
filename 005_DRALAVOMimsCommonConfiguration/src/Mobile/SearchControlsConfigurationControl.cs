/*
 * One search control: a name, a type name and an optional configuration string.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SearchControlsConfiguration.xsd", Name = "Control")]
	public class SearchControlsConfigurationControl
	{
		#region Constructors
		public SearchControlsConfigurationControl() { }
		/// <summary>
		/// configuration defaults to null, and its member sets EmitDefaultValue to false, so a
		/// control built without it writes no Configuration element.
		/// </summary>
		public SearchControlsConfigurationControl(string name, string typeName, string configuration = null)
		{
			Name = name;
			TypeName = typeName;
			Configuration = configuration;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Elements are written in the order Name, Configuration, TypeName, which differs from the
		/// constructor's parameter order.
		/// </summary>
		[DataMember(Order = 1, Name = "Name")]
		public string Name { get; set; }

		[DataMember(Order = 2, Name = "Configuration", IsRequired = false, EmitDefaultValue = false)]
		public string Configuration { get; set; }

		[DataMember(Order = 3, Name = "TypeName")]
		public string TypeName { get; set; }
		#endregion
	}
}
