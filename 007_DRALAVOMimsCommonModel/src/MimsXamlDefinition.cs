/*
 * Entity for the MimsXamlDefinition table, holding a UI layout as XAML text with a required short
 * description. RolesUsers is a plain holder that pairs a set of roles with a set of users.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    /// <summary>
    ///  Defines the UI description in XAML
    /// </summary>
    [Table("MimsXamlDefinition")]
    public class MimsXamlDefinition
    {
        public MimsXamlDefinition()
        {
        }

        public Guid ID { get; set; }

        /// <summary>
        /// The store column has type xml, so the text must be well-formed XML to save.
        /// </summary>
        [Column(TypeName = "xml")]
        [Required]
        public string XamlDefinition { get; set; }

        [Required]
        [StringLength(100)]
        public string XamlDescription { get; set; }
    }

    /// <summary>
    ///  Container object for Users and Roles
    /// </summary>
    public class RolesUsers
    {
        /// <summary>
        /// Neither list is initialised here, so either may be null.
        /// </summary>
        public IEnumerable<Model.MimsRole> Roles { get; set; }
        public IEnumerable<Model.MimsUser> Users { get; set; }
    }
}
