/*
 * Exposes the search symbol strings as public properties, while serialization goes through private
 * CDataWrapper members named LineSymbol, FillSymbol and MarkerSymbol. The public properties carry
 * no DataMember, so only the wrappers reach the XML. Each wrapper's getter and setter converts
 * between string and CDataWrapper.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/SearchConfiguration.xsd", Name = "Symbols")]
	public class SearchConfigurationSymbols
	{
		#region Constructors
		public SearchConfigurationSymbols() { }
		#endregion
		public string LineSymbol { get; set; }
		public string FillSymbol { get; set; }
		public string MarkerSymbol { get; set; }

		#region Properties For Serialization
		/// <summary>
		/// Because EmitDefaultValue is false, the element is dropped whenever the getter yields
		/// CDataWrapper's default value.
		/// </summary>
		[DataMember(Name = "LineSymbol", EmitDefaultValue = false, Order = 1)]
		private CDataWrapper LineSymbolCData {
			get { return LineSymbol; }
			set { LineSymbol = value; }
		}

		[DataMember(Name = "FillSymbol", EmitDefaultValue = false, Order = 2)]
		private CDataWrapper FillSymbolCData {
			get { return FillSymbol; }
			set { FillSymbol = value; }
		}

		[DataMember(Name = "MarkerSymbol", EmitDefaultValue = false, Order = 3)]
		private CDataWrapper MarkerSymbolCData {
			get { return MarkerSymbol; }
			set { MarkerSymbol = value; }
		}
		#endregion
	}
}
