/*
 * Marker subclass with only inherited members; AddInManager reads it from
 * MimsAddIn.MobileEditConfiguration when the type is MimsMobileEditConfiguration.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes MimsMobileEditConfiguration 
    /// </summary>
    [DataContract(Name = "MobileEditConfiguration", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddInMobileEditConfiguration : MimsAddInClass
    {
        public MimsAddInMobileEditConfiguration() { }
    }
}
