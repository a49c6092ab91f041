namespace DRALAVO.Mims.Common.Configuration
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.vendor.example/Mims/AddIns")]
    public class MimsAddInConfigurationTarget
    {
        private ST_Product nameField;

        private string versionField;

        [XmlAttributeAttribute()]
        public ST_Product name
        {
            get{ return this.nameField; }
            set { this.nameField = value; }
        }

        [XmlAttributeAttribute()]
        public string version
        {
            get{ return this.versionField; }
            set { this.versionField = value; }
        }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://schemas.vendor.example/Mims/AddIns")]
    public class CT_Snapshot
    {
        private object[] itemsField;

        [XmlElement("Extensions", typeof(CT_Extensions))]
        [XmlElement("id", typeof(string), DataType = "ID")]
        public object[] Items
        {
            get{ return this.itemsField; }
            set { this.itemsField = value; }
        }
    }
}
