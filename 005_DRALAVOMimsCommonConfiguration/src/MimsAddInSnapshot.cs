/*
 * Marker subclass with only inherited members; AddInManager reads it from MimsAddIn.Snapshot when
 * the type is MimsSnapshot.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes MimsAddInSnapshot 
    /// </summary>
    [DataContract(Name = "MimsAddInSnapshot", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddInSnapshot : MimsAddInClass
    {
        public MimsAddInSnapshot() { }
    }
}
