// Stand-in for the Esri ArcGIS Runtime licensing, which is not served. It stands in for a licence
// service, so it always refuses: every licence is Lite and Invalid, and no key, setting or date
// makes one valid.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Esri.ArcGISRuntime
{
    public enum LicenseLevel
    {
        Lite
    }

    public enum LicenseStatus
    {
        Invalid,
        Expired,
        LoginRequired,
        Valid
    }

    public class License
    {
        public LicenseLevel LicenseLevel => LicenseLevel.Lite;

        public LicenseStatus LicenseStatus => LicenseStatus.Invalid;
    }

    public class LicenseResult
    {
        public LicenseStatus LicenseStatus => LicenseStatus.Invalid;
    }

    /// <summary>
    /// Licence information as its JSON object. Reading it grants nothing: a licence set from it
    /// is still Invalid.
    /// </summary>
    public class LicenseInfo
    {
        private string json = "{}";

        public string ToJson()
        {
            return json;
        }

        /// <summary>
        /// Text that is not a JSON object throws.
        /// </summary>
        public static LicenseInfo FromJson(string json)
        {
            return new LicenseInfo { json = JObject.Parse(json).ToString(Formatting.None) };
        }
    }

    public static class ArcGISRuntimeEnvironment
    {
        public static bool IsInitialized { get; private set; }

        public static string InstallPath { get; set; }

        public static void Initialize()
        {
            IsInitialized = true;
        }

        public static LicenseResult SetLicense(string licenseKey)
        {
            return new LicenseResult();
        }

        public static LicenseResult SetLicense(string licenseKey, IEnumerable<string> extensions)
        {
            return new LicenseResult();
        }

        public static LicenseResult SetLicense(LicenseInfo licenseInfo)
        {
            return new LicenseResult();
        }

        public static License GetLicense()
        {
            return new License();
        }
    }
}

namespace Esri.ArcGISRuntime.Portal
{
    using System.Threading.Tasks;
    using Esri.ArcGISRuntime.Security;

    public class ArcGISPortal
    {
        private ArcGISPortal()
        {
        }

        public static Task<ArcGISPortal> CreateAsync(Uri portalUri, Credential credential)
        {
            return Task.FromException<ArcGISPortal>(new InvalidOperationException($"The portal '{portalUri}' cannot be reached."));
        }

        public Task<LicenseInfo> GetLicenseInfoAsync()
        {
            return Task.FromException<LicenseInfo>(new InvalidOperationException("No licence information is available."));
        }
    }
}
