/*
 * Groups general, symbol and XAML settings for the job adapter into one data contract.
 */
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/JobAdapterConfiguration.xsd", Name= "JobAdapterConfiguration")]
    public class JobAdapterConfiguration
    {
        public JobAdapterConfiguration()
        {
        }

        [DataMember(Order = 1)]
        public JobAdapterConfigurationGeneral General { get; set; }

        [DataMember(Order = 2)]
        public JobAdapterConfigurationSymbols Symbols { get; set; }

        /// <summary>
        /// Shares Order 2 with Symbols, and ties sort alphabetically, so Symbols precedes Xaml.
        /// </summary>
        [DataMember(Order = 2)]
        public JobAdapterConfigurationXaml Xaml { get; set; }
    }
}
