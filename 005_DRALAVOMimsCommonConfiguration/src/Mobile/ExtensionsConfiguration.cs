/*
 * Lists extensions by name, each carrying its own configuration as a string and the name of the
 * type that handles it. The data contract reads and writes these three members in that order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/ExtensionsConfiguration.xsd", Name="ExtensionsConfiguration")]
    public class ExtensionsConfiguration
    {
        public ExtensionsConfiguration()
        {
            Extensions = new List<ExtensionsConfigurationExtension>();
        }

        [DataMember(Order = 1)]
        public List<ExtensionsConfigurationExtension> Extensions { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/ExtensionsConfiguration.xsd", Name="Extension")]
    public class ExtensionsConfigurationExtension
    {
        public ExtensionsConfigurationExtension()
        {
        }

        public ExtensionsConfigurationExtension(string name, string configuration, string typeName)
        {
            Name = name;
            Configuration = configuration;
            TypeName = typeName;
        }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Configuration is a plain string, so any nested XML in it is escaped on write and read
        /// back as text.
        /// </summary>
        [DataMember(Order = 2)]
        public string Configuration { get; set; }

        [DataMember(Order = 3)]
        public string TypeName { get; set; }
    }
}
