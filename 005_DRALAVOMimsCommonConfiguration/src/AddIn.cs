/*
 * Mutable record of one installed add-in package, filled by AddInManager from a MimsAddIn.xml file
 * and holding the products created from that package.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace DRALAVO.Mims.Common.Configuration
{
    class AddIn : IAddIn
    {
        #region Constructor
        public AddIn()
        {
            ImagePath = null;
            DevelopmentBuild = false;
            // Version starts as an empty string, while Name, Author and the other strings start as
            // null.
            Version = string.Empty;
            Products = new List<IAddInProduct>();
        }

        #endregion

        #region Public

        public ImageSource ImagePath { get; set; }

        public string Name { get; set; }

        public bool DevelopmentBuild { get; set; }

        public bool CanDelete { get; set; }

        public string Version { get; set; }

        public string Author { get; set; }

        public string Description { get; set; }

        public string Filename { get; set; }

        /// <summary>
        /// Only the reference is read-only; AddInManager appends each product it creates for this
        /// package to this list.
        /// </summary>
        public IList<IAddInProduct> Products { get; private set; }

        #endregion

    }
}
