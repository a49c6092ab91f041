/*
 * Base for configuration add-ins. It holds the host reference, descriptive metadata and a bindable
 * permission flag, and derives a WPF image from the image URL. Initialize stores the host and
 * marks the add-in initialized, and derived add-ins override it and Cleanup.
 */
using GalaSoft.MvvmLight;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Common.Logging;

namespace DRALAVO.Mims.Office.Configuration.Core
{
	public class BaseConfigurationAddIn : ObservableObject, IAddInProduct
    {
        private readonly ILogger2 log;
        private string imageURL;
        private bool userHasPermissions;

        protected BaseConfigurationAddIn()
        {
            // GetType() gives the runtime type, so each derived add-in logs under its own name
            // rather than under this base class.
            log = LogManager.GetLogger(GetType());
        }

        public IAddInHost Host { protected get; set; }
        public IAddIn AddIn { get; set; }
        public string RequiredRole { get; set; }
        public ImageSource ImagePath { get; protected set; }
        public bool DevelopmentBuild { get; set; }

        public bool UserHasPermissions
        {
            get => userHasPermissions;
            set => Set(() => UserHasPermissions, ref userHasPermissions, value);
        }

        #region Standard IAddInProduct Interface

        public ILogger2 Log => log;
        public string ImageURL
        {
            get => imageURL;
            // Set returns true only when the value differs, so assigning the same URL again does
            // not build a new image. A changed relative URL is accepted because of
            // RelativeOrAbsolute, but a changed null URL reaches the Uri constructor, which
            // throws.
            protected set
            {
                if (Set(ref imageURL, value, nameof(ImageURL)))
                    ImagePath = new BitmapImage(new Uri(imageURL, UriKind.RelativeOrAbsolute));
            }
        }

        public Control UI { get; protected set; }
        public virtual string Name { get; protected set; }
        public string AddInFilename { get; set; }
        public bool IsInitialized { get; protected set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public double Sequence { get; set; }

        /// <summary>
        /// Always returns true. Overrides that call the base get the host stored and IsInitialized
        /// set, and the finally block logs the exit even if an override's work throws.
        /// </summary>
        public virtual bool Initialize(IAddInHost host)
        {
            try
            {
                log.Enter("Initialize");
                Host = host;
                IsInitialized = true;
                return true;
            }
            finally
            {
                log.Exit("Initialize");
            }
        }

        public virtual void Cleanup()
        {
        }

        #endregion
    }
}
