/*
 * One search query: its name, the Guid of its source, a layer name, the columns to search and a
 * record cap.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DebuggerDisplay("{Name}")]
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SearchConfiguration.xsd", Name = "Query")]
	public class SearchConfigurationQuery
	{
		#region Constructors
		public SearchConfigurationQuery()
        {
            Columns = new List<SearchConfigurationColumn>();
        }

        /// <summary>
        /// Calls this() first and then replaces Columns with the caller's list, so the query and
        /// the caller share one list object. Passing null leaves Columns null, and MaximumRecords
        /// stays 0.
        /// </summary>
        public SearchConfigurationQuery(string name, System.Guid sourceID, string layerName, List<SearchConfigurationColumn> columns)
			: this()
		{
			Name = name;
			SourceID = sourceID;
			LayerName = layerName;
            Columns = columns;			
		}
		#endregion

        #region Properties
        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public System.Guid SourceID { get; set; }

		[DataMember(Order = 3)]
		public string LayerName { get; set; }

        [DataMember(Order = 4)]
        public List<SearchConfigurationColumn> Columns { get; set; }

		/// <summary>
		/// Because IsRequired is false, XML without this element still loads and leaves the value
		/// at 0.
		/// </summary>
		[DataMember(Order = 5, IsRequired = false)]
		public int MaximumRecords { get; set; }
        
        #endregion
	}
}
