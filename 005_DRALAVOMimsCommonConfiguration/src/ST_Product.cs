using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration
{
    [Serializable()]
    [GeneratedCode("xsd", "4.0.30319.18020")]
    [XmlType(Namespace = "http://schemas.soltevo.com/Mims/AddIns")]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ST_Product
    {
        [Description("MIMS Configuration")]
        MimsConfiguration,
        [Description("MIMS Mobile Configuration")]
        MimsMobileConfiguration,
        [Description("MIMS Mobile Editing Configuration")]
        MimsMobileEditingConfiguration,
        [Description("MIMS Controlled Task")]
        MimsControlledTask
    }
}
