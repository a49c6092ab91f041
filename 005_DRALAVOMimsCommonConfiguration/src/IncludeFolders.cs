/*
 * String collection that the data-contract serializer writes with each item as a Folder element.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [CollectionDataContract(
        ItemName = "Folder",
        Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class IncludeFolders : Collection<string> { }
}
