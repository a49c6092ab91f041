using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    /// <summary>
    ///  Referance to each web service in Mims.Web WebService entities
    /// </summary>
    [Table("MimsWebService")]
    public class MimsWebService
    {
        /// <summary>
        ///  Default constructor
        /// </summary>
        public MimsWebService()
        {
        }

        /// <summary>
        ///  Gets or sets the ID
        /// </summary>
        /// <value>
        ///  The id
        /// </value>
        public Guid ID { get; set; }

        /// <summary>
        ///  Gets or sets the name
        /// </summary>
        /// <value>
        ///  The name
        /// </value>
        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        ///  Gets or sets the web service URI
        /// </summary>
        /// <value>
        ///  The web service URI.
        /// </value>
        [Required]
        [StringLength(500)]
        public string WebServiceURI { get; set; }

        /// <summary>
        ///  Gets or sets the type.
        /// </summary>
        /// <value>
        ///  The type.
        /// </value>
        [StringLength(50)]
        public string Type { get; set; }
    }
}
