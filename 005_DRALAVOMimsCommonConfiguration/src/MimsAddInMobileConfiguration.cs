/*
 * Marker subclass with only inherited members; AddInManager reads it from
 * MimsAddIn.MobileConfiguration when the type is MimsMobileConfiguration.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes MimsMobileConfiguration 
    /// </summary>
    [DataContract(Name = "MobileEditConfiguration", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddInMobileConfiguration : MimsAddInClass
    {
        public MimsAddInMobileConfiguration() { }
    }
}
