/*
 * Root contract for job selection that holds only a Symbols object; no constructor creates it, so
 * Symbols stays null until assigned or read from XML.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
	[DataContract(Namespace = "http://configschemas.example/schemas/mobile/JobSelectionConfiguration.xsd", Name = "JobSelectionConfiguration")]
	public class JobSelectionConfiguration
    {
        #region Properties
        [DataMember(Order = 1)]
        public JobSelectionConfigurationSymbols Symbols { get; set; }
        #endregion
    }
}
