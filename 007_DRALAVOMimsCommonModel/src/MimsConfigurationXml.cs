/*
 * Entity storing a described XML document, optionally tied to a configuration class by the
 * EditConfigurationClass ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationXml")]
    public class MimsConfigurationXml
    {
        [Key]
        public Guid ID { get; set; }

        [Required]
        [StringLength(250)]
        public string Description { get; set; }

        /// <summary>
        /// Required, and stored with the xml store type.
        /// </summary>
        [Column(TypeName = "xml")]
        [Required]
        public string Xml { get; set; }

        public Guid? EditConfigurationClass { get; set; }

        public virtual MimsConfigurationClass MimsConfigurationClass { get; set; }
    }
}
