namespace DRALAVO.Mims.Common.Configuration {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.soltevo.com/Mims/AddIns")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_Extensions {
        
        private CT_Extension[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        public CT_Extension[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.soltevo.com/Mims/AddIns")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_Extension {
        
        private string descriptionField;
        
        private string idField;
        
        private string classField;
        
        private string productNameField;
        
        private double sequenceField;
        
        private string requiredRoleField;
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string @class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string productName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double sequence {
            get {
                return this.sequenceField;
            }
            set {
                this.sequenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string requiredRole {
            get {
                return this.requiredRoleField;
            }
            set {
                this.requiredRoleField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.soltevo.com/Mims/AddIns")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_Configuration {
        
        private CT_Extensions itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("Extensions")]
        public CT_Extensions Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.soltevo.com/Mims/AddIns")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_AddIn {
        
        private object[] itemsField;
        
        private string namespaceField;
        
        private string libraryField;
        
        private string helpSourceField;
        
        private bool canDeleteField;
        
        [System.Xml.Serialization.XmlElementAttribute("Configuration", typeof(CT_Configuration))]
        [System.Xml.Serialization.XmlElementAttribute("Snapshot", typeof(CT_Snapshot))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string @namespace {
            get {
                return this.namespaceField;
            }
            set {
                this.namespaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string library {
            get {
                return this.libraryField;
            }
            set {
                this.libraryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string helpSource {
            get {
                return this.helpSourceField;
            }
            set {
                this.helpSourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool canDelete {
            get {
                return this.canDeleteField;
            }
            set {
                this.canDeleteField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.soltevo.com/Mims/AddIns")]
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
    [XmlTypeAttribute(Namespace = "http://schemas.soltevo.com/Mims/AddIns")]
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
