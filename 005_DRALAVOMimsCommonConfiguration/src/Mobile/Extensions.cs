/*
 * Holds a list of strings as a data contract collection in the runtime-configuration namespace,
 * writing each entry as an Extension element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[CollectionDataContract(Namespace = "http://configschemas.example/schemas/mobile/RuntimeConfiguration.xsd", ItemName = "Extension")]
	public class Extensions : List<string>
	{
		#region Constructors
		public Extensions() { }

		/// <summary>
		/// Adds the array's entries in their given order; a null array makes AddRange throw
		/// ArgumentNullException.
		/// </summary>
		public Extensions(string[] extensions)
		{
			AddRange(extensions);
		}
		#endregion
	}
}
