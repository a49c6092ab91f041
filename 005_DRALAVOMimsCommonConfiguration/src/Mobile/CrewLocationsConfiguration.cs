/*
 * Configures two periodic crew-location tasks, upload and download. Each points at a service
 * endpoint name and URL and runs every IntervalInMinutes. Both task types derive from one shared
 * task contract, so their XML lists the base members Service and IntervalInMinutes before each
 * type's own flag.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/CrewLocationsConfiguration.xsd", Name="CrewLocationsConfiguration")]
    public sealed class CrewLocationsConfiguration
    {
        /// <summary>
        /// Both tasks are optional, and a document without one leaves that property null.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false, Name="UploadTask")]
        public CrewLocationsUploadTaskConfiguration UploadTask { get; set; }

        [DataMember(Order = 2, IsRequired = false, Name="DownloadTask")]
        public CrewLocationsDownloadTaskConfiguration DownloadTask { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/CrewLocationsConfiguration.xsd", Name="CrewLocationsTaskConfiguration")]
    public class CrewLocationsTaskConfiguration
    {
        [DataMember(Order = 1, IsRequired = true, Name="Service")]
        public CrewLocationsServiceConfiguration Service { get; set; }

        /// <summary>
        /// Required, so reading a task without IntervalInMinutes throws a SerializationException.
        /// The value is a double, so 0.5 means every thirty seconds.
        /// </summary>
        [DataMember(Order = 2, IsRequired = true, Name="IntervalInMinutes")]
        public double IntervalInMinutes { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/CrewLocationsConfiguration.xsd", Name="CrewLocationsServiceConfiguration")]
    [DebuggerDisplay("{EndpointName} - {URL}")]
    public sealed class CrewLocationsServiceConfiguration
    {
        [DataMember(Order = 1, IsRequired = true, Name="EndpointName")]
        public string EndpointName { get; set; }

        [DataMember(Order = 2, IsRequired = true, Name="URL")]
        public string URL { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/CrewLocationsConfiguration.xsd", Name="CrewLocationsUploadTaskConfiguration")]
    public sealed class CrewLocationsUploadTaskConfiguration : CrewLocationsTaskConfiguration
    {
        /// <summary>
        /// Order 3 counts only within the derived type, so this flag always follows the two base
        /// members.
        /// </summary>
        [DataMember(Order = 3, IsRequired = true, Name="IncludeUserName")]
        public bool IncludeUserName { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/CrewLocationsConfiguration.xsd", Name="CrewLocationsDownloadTaskConfiguration")]
    public sealed class CrewLocationsDownloadTaskConfiguration : CrewLocationsTaskConfiguration
    {
        [DataMember(Order = 3, IsRequired = true, Name="DownloadGroupLocationsOnly")]
        public bool DownloadGroupLocationsOnly { get; set; }
    }
}
