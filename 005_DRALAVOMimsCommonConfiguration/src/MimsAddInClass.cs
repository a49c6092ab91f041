/*
 * Common shape of an add-in class entry: where to find the assembly and type, plus the sequence,
 * role and description that AddInManager copies onto the created product.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Base class for add-in entries that contains type references
    /// </summary>
    [DataContract(Name = "Class", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddInClass
    {
        // Fake constructor to make serializer happy, since this is the base class
        public MimsAddInClass() {}

        /// <summary>
        /// Has no DataMember, so DataContractSerializer leaves it null after a load.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public MimsAddIn AddIn { get; set; }

        [DataMember(Order = 1)]
        public string AssemblyName { get; set; }

        [DataMember(Order = 2)]
        public string ClassName { get; set; }

        [DataMember(Order = 3)]
        public string Configuration { get; set; }

        [DataMember(Order = 4)]
        public long Sequence { get; set; }

        [DataMember(Order = 5)]
        public string RequiredRole { get; set; }

        [DataMember(Order = 6)]
        public string Description { get; set; }

        /// <summary>
        /// Filled by AddInManager once the product has been created.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IAddInProduct Instance { get; set; }

        public string TypeName 
        {
            get
            {
                // For "Foo.dll" and "Foo.Panel" this gives "Foo,Foo.Panel"; every ".dll" is
                // removed, and a null AssemblyName throws.
                return string.Format(
                    "{0},{1}",
                    this.AssemblyName.Replace(".dll", string.Empty),
                    this.ClassName);
            }
        }
    }
}
