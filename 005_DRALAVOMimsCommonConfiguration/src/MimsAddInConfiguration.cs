namespace DRALAVO.Mims.Common.Configuration
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable]
    [DataContract(Name = "Configuration", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    [GeneratedCode("xsd", "4.0.30319.18020")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.soltevo.com/Mims/AddIns")]
    [XmlRoot(Namespace = "http://schemas.soltevo.com/Mims/AddIns", IsNullable = false)]
    public class MimsAddInConfiguration : MimsAddInClass
    {
        #region Private Members

        private string nameField;
        private string addInIDField;
        private string descriptionField;
        private string versionField;
        private string imageField;
        private string authorField;
        private string companyField;
        private string dateField;
        private MimsAddInConfigurationTarget[] targetsField;
        private CT_AddIn addInField;

        #endregion Private Members
        #region Public Properties

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string AddInID
        {
            get
            {
                return this.addInIDField;
            }
            set
            {
                this.addInIDField = value;
            }
        }

        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public string Image
        {
            get
            {
                return this.imageField;
            }
            set
            {
                this.imageField = value;
            }
        }

        public string Author
        {
            get
            {
                return this.authorField;
            }
            set
            {
                this.authorField = value;
            }
        }

        public string Company
        {
            get
            {
                return this.companyField;
            }
            set
            {
                this.companyField = value;
            }
        }

        public string Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        [XmlArrayItem("Target", IsNullable = false)]
        public MimsAddInConfigurationTarget[] Targets
        {
            get
            {
                return this.targetsField;
            }
            set
            {
                this.targetsField = value;
            }
        }

        public CT_AddIn AddIn
        {
            get
            {
                return this.addInField;
            }
            set
            {
                this.addInField = value;
            }
        }
        #endregion

        /// <summary>
        /// Load and deserialize MIMS add-in configuration file
        /// </summary>
        /// <param name="filename">Path to MIMS add-in configuration file (XML)</param>
        /// <returns>Mims add-in configuration instance</returns>
        public static MimsAddInConfiguration Load(string filename)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(
                filename,
                FileMode.Open,
                FileAccess.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DRALAVO.Mims.Common.Configuration.MimsAddInConfiguration));
                return (DRALAVO.Mims.Common.Configuration.MimsAddInConfiguration)serializer.Deserialize(fs);
            }
        }
    }
}
