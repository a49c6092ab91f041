/*
 * Holds the line, fill and marker symbol strings for gestures, nested under a Symbols element.
 * Symbols stays null when the document omits it.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/GesturesConfiguration.xsd", Name = "GesturesConfiguration")]
    public class GesturesConfiguration
    {
        public GesturesConfiguration()
        {
        }

        [DataMember(Order = 1)]
        public GesturesConfigurationSymbols Symbols { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/GesturesConfiguration.xsd", Name = "Symbols")]
    public class GesturesConfigurationSymbols
    {
        public GesturesConfigurationSymbols()
        {
        }

        /// <summary>
        /// The symbols are kept as opaque strings, and nothing here parses them.
        /// </summary>
        [DataMember(Order = 1)]
        public string LineSymbol { get; set; }

        [DataMember(Order = 2)]
        public string FillSymbol { get; set; }

        [DataMember(Order = 3)]
        public string MarkerSymbol { get; set; }
    }
}
