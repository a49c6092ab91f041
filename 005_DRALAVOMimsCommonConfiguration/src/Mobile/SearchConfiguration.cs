/*
 * Root search contract that groups general options, symbol strings and the list of queries,
 * written as General, Symbols and then Queries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SearchConfiguration.xsd", Name = "SearchConfiguration")]
	public class SearchConfiguration
	{
		#region Constructors
		/// <summary>
		/// All three parts are created here, so new instances never expose null; the query list
		/// starts empty and callers or deserialization fill it.
		/// </summary>
		public SearchConfiguration()
		{
			Queries = new List<SearchConfigurationQuery>();
			General = new SearchConfigurationGeneral();
			Symbols = new SearchConfigurationSymbols();
		}
		#endregion

		#region Properties

		[DataMember(Order = 1)]
		public SearchConfigurationGeneral General { get; set; }

		[DataMember(Order = 2)]
		public SearchConfigurationSymbols Symbols { get; set; }

		[DataMember(Order = 3)]
		public List<SearchConfigurationQuery> Queries { get; set; }

		#endregion
	}
}
