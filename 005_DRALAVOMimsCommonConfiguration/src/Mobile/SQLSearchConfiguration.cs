/*
 * Empty SQL search contract with no members; serializing it writes only the root element in its
 * own namespace.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SQLSearchConfiguration.xsd", Name = "SQLSearchConfiguration")]
	public class SQLSearchConfiguration
	{
		#region Constructors
		public SQLSearchConfiguration() { }
		#endregion
	}
}
