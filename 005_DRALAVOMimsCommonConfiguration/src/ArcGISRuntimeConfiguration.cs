using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration
{
    /// <summary>
    /// DataContract for ArcGIS Runtime Configuration
    /// </summary>
    [DataContract(Name = "ArcGISRuntimeConfiguration", Namespace = "http://soltevo.com/schemas/mobile/ArcGISRuntimeConfiguration.xsd")]
    public class ArcGISRuntimeConfiguration : BaseConfiguration
    {
        /// <summary>
        /// Backing field for General, so Set can raise change notification.
        /// </summary>
        private ArcGISRuntimeConfigurationGeneral general;
        /// <summary>
        /// ArcGISRuntimeConfiguration Default Constructor
        /// </summary>
        public ArcGISRuntimeConfiguration()
        {

            // Built in the constructor so General is never null for new instances, but
            // DataContract deserialization skips constructors.
            this.General = new ArcGISRuntimeConfigurationGeneral();

        }

        /// <summary>
        /// General Configuration Options such as date and number formats
        /// </summary>
        [DataMember(Order = 1)]
        public ArcGISRuntimeConfigurationGeneral General
        {
            get
            {
                return general;
            }
            set
            {
                // Raises property change only when the value really changes, using the base
                // class's Set.
                this.Set(() => this.General, ref general, value);
            }
        }
    }
}
