/*
 * Selects a GPS source through an NMEA file, a type name, and a serial port with baud rate, all
 * stored as one data contract.
 */
using System;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/GpsConfiguration.xsd", Name= "GpsConfiguration")]
    public class GpsConfiguration
    {
        [DataMember(Order = 1)]
        public String NmeaFile { get; set; }

        [DataMember(Order = 2)]
        public string TypeName { get; set; }

        [DataMember(Order = 3)]
        public GpsPortConfiguration ComPort { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/GpsConfiguration.xsd", Name = "GpsPortConfiguration")]
    public class GpsPortConfiguration
    {
        [DataMember(Order = 1)]
        public string Port { get; set; }

        /// <summary>
        /// BaudRate is a plain int with no range check, and a missing element reads as 0.
        /// </summary>
        [DataMember(Order = 2)]
        public int BaudRate { get; set; }
    }
}
