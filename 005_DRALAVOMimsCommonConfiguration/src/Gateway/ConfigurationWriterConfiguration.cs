/*
 * Holds the configuration writer's settings: a conversion switch and an optional list of group
 * names to exclude. The conversion switch's setter goes through the base class Set helper. The
 * list is serialized as Name items under an ExcludedGroupNames element.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Gateway
{
    [DataContract(Name = "ConfigurationWriterConfiguration", Namespace = "http://soltevo.com/schemas/mobile/ConfigurationWriterConfiguration.xsd")]
    public class ConfigurationWriterConfiguration : BaseConfiguration
    {
        private bool enableConversion = false;

        #region Constructor

        public ConfigurationWriterConfiguration()
            : base()
        {

        }

        #endregion Constructor

        [DataMember(Order = 1)]
        public bool EnableConversion
        {
            get
            {
                return this.enableConversion;
            }
            set
            {
                // Assign through Set rather than the field, so the base class handling runs for
                // every change.
                this.Set(() => this.EnableConversion, ref this.enableConversion, value);
            }
        }

        /// <summary>
        /// Null is left out on write, and a document without this element reads back as null, so
        /// callers must check before iterating.
        /// </summary>
        [DataMember(Order = 2, IsRequired = false, Name = "ExcludedGroupNames", EmitDefaultValue = false)]
        public ExcludedGroupList ExcludedGroupNames { get; set; }
    }

    [CollectionDataContract(Name = "ExcludedGroupNames", ItemName = "Name", Namespace = "http://soltevo.com/schemas/mobile/ConfigurationWriterConfiguration.xsd")]
    public class ExcludedGroupList : Collection<string>
    {
        public ExcludedGroupList()
        {

        }
    }
}
