/*
 * Lists of network and tracer names for the tracing extension. Under XmlSerializer each list is
 * written as a wrapper element with one Network or Tracer child per entry. Under
 * DataContractSerializer the items use that serializer's default string item names.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://configschemas.example/schemas/mobile/TraceConfiguration.xsd", Name = "TracingExtensionConfiguration")]
    public class TracingExtensionConfiguration
    {
        #region Properties

        [XmlArray("Networks")]
        [XmlArrayItem("Network",IsNullable =false)]
        [DataMember(Order = 1)]
        public List<string> Networks { get; set;}

        [XmlArray("Tracers")]
        [XmlArrayItem("Tracer", IsNullable = false)]
        [DataMember(Order = 2)]
        public List<string> Tracers { get; set;}
        #endregion

        #region Constructors
        /// <summary>
        /// Both lists start empty, so callers can add names right away.
        /// </summary>
        public TracingExtensionConfiguration()
        {
            Networks = new List<string>();
            Tracers = new List<string>();
        }
        #endregion
    }
}
