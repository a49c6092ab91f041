/*
 * Tracing panel options: a nullable flag that allows results to be broadcast, and the panel's
 * graphics settings.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://configschemas.example/schemas/mobile/TraceConfiguration.xsd", Name = "TracingPanelConfiguration")]
    public class TracingPanelConfiguration
    {
        #region Properties

        /// <summary>
        /// Because XmlElement sets IsNullable to true, XmlSerializer writes a nil element for a
        /// null value instead of leaving it out.
        /// </summary>
        [XmlElement("AllowResultsBroadcast", IsNullable = true)]
        [DataMember(IsRequired = false)]
		public bool? AllowResultsBroadcast { get; set; }

        [DataMember(Name="Graphics")]
        public TracingGraphicsConfiguration Graphics { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Sets the flag to false rather than null. Graphics is not created here and stays null
        /// until it is assigned.
        /// </summary>
        public TracingPanelConfiguration()
        {
			AllowResultsBroadcast = false;
        }
        #endregion
    }
}
