/*
 * One searchable column of a query, with a display name, a type string, a search string, input
 * rules and nested return columns. ReturnColumns holds more instances of this same type, so
 * columns form a tree that serializes recursively, each level inside its parent's ReturnColumns
 * element.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DebuggerDisplay("{Name}")]
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SearchConfiguration.xsd", Name = "Column")]
	public class SearchConfigurationColumn
	{
		#region Constructors
		/// <summary>
		/// ReturnColumns starts empty rather than null, so a leaf column writes an empty list
		/// element.
		/// </summary>
		public SearchConfigurationColumn()
        {
            ReturnColumns = new List<SearchConfigurationColumn>();
        }
		#endregion

        #region Properties

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string DisplayName { get; set; }

        [DataMember(Order = 3)]
        public string Type { get; set; }

        [DataMember(Order = 4)]
        public string SearchString { get; set; }

		/// <summary>
		/// MinimumCharacters and IsRequired are only stored; nothing here ties them to SearchString
		/// or Conditional or enforces them.
		/// </summary>
		[DataMember(Order = 5)]
		public int MinimumCharacters { get; set; }

        [DataMember(Order = 6)]
        public bool IsRequired { get; set; }

        [DataMember(Order = 7)]
        public string Conditional { get; set; }

		[DataMember(Order = 8)]
		public List<SearchConfigurationColumn> ReturnColumns { get; set; }
        #endregion
	}
}
