namespace DRALAVO.Mims.Common.Configuration
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes the mobile representation of an add-in
    /// </summary>
    [DataContract(Name = "Mobile", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddInMobile : MimsAddInClass
    {
        /// <summary>
        /// Adds no members of its own; the assembly, class, sequence and role come from the base
        /// contract.
        /// </summary>
        public MimsAddInMobile() { }
    }
}
