/*
 * Holds a plain list of strings, which the data contract serializer writes as repeated Extension
 * elements.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [CollectionDataContract(ItemName = "Extension", Namespace = "http://vendor.example/schemas/mobile/ArcGISRuntimeConfiguration.xsd")]
    public class ArcGISRuntimeExtensions : List<string>
    {
    }
}
