/*
 * Root tracing contract holding extension, panel and utility network sections. Each member carries
 * both XmlElement and DataMember attributes, so XmlSerializer and DataContractSerializer map it to
 * the same element name. The constructor fills all three sections, so new objects start complete.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [Serializable]
    [DataContract(Namespace = "http://configschemas.example/schemas/mobile/TraceConfiguration.xsd", Name = "TracingConfiguration")]
    public class TracingConfiguration
    {
        #region Properties

        [XmlElement("Extension")]
        [DataMember(Order = 1)]
        public TracingExtensionConfiguration Extension { get; set;}

        [XmlElement("Panel")]
        [DataMember(Order = 2)]
        public TracingPanelConfiguration Panel { get; set;}


        [XmlElement("UtilityNetworkConfiguration")]
        [DataMember(Order = 3)]
        public TracingUtilityNetworkConfiguration UtilityNetworkConfiguration { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// XmlSerializer calls this constructor when reading, so sections absent from the XML keep
        /// these defaults; DataContractSerializer skips it, so under that serializer absent
        /// sections stay null.
        /// </summary>
        public TracingConfiguration()
        {
            Extension = new TracingExtensionConfiguration();
            Panel = new TracingPanelConfiguration();
            UtilityNetworkConfiguration = new TracingUtilityNetworkConfiguration();
        }
        #endregion
    }
}
