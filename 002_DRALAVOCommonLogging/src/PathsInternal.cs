using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace DRALAVO.Common.Logging
{
    internal class PathsInternal
    {
        #region Members

        /// <summary>
        /// The Wow6432Node variants below are the paths a 32-bit view uses on a 64-bit system.
        /// </summary>
        private const string DATAROOTKEY = @"Software\Northwind Utilities Group\MIMS\Paths";

        private const string DATAROOTKEY6432 = @"Software\Wow6432Node\Northwind Utilities Group\MIMS\Paths";

        private const string MIMSINSTALLDIRKEY = @"Software\Northwind Utilities Group\MIMS\Products\MIMS Gateway";

        private const string MIMSINSTALLDIRKEY6432 =
            @"Software\Wow6432Node\Northwind Utilities Group\MIMS\Products\MIMS Gateway";

        private const string SERVERINSTALLDIRVALUE = "InstallDir";

        private const string DEFAULTDATAROOT = @"C:\GISData";

        private const string DEFAULTSERVERROOT = @"C:\GISDataServer";

        private const string WOW6432NODEKEY = @"Software\Wow6432Node";

        private static string serverDataRoot;

        private static string dataRoot;

        private static string appPath;

        /// <summary>
        /// Store ServerPFMIMSRoot
        /// </summary>
        private static string mimsGatewayInstallDir;

        #endregion Members

        #region Internal Methods

        /// <summary>
        /// ServerPFMims is given an explicit value of 6; the others take 0, 1 and 2.
        /// </summary>
        internal enum ConfigurationWords
        {
            DataRoot,
            ServerDataRoot,
            ApplicationRoot,
            ServerPFMims = 6,
        }

        /// <summary>
        /// Only the first matching placeholder is expanded, in the order shown; a path with two
        /// placeholders keeps the second one as text.
        /// </summary>
        internal static string GetLocalPath(string path)
        {
            if (path == null)
                return null;
            if (path.Contains("$data"))
            {
                return GetDataRoot(path);
            }

            if (path.Contains("$serverdata"))
            {
                ParseRegistryKeyWords(ConfigurationWords.ServerDataRoot);
                return path.Replace("$serverdata", serverDataRoot);
            }

            if (path.Contains("$app"))
            {
                ParseRegistryKeyWords(ConfigurationWords.ApplicationRoot);
                return path.Replace("$app", appPath);
            }


            string workingPath;
            // Tested before "$userdata" because "$userdatalocal" starts with it; reversing the
            // order would leave "local" in the path.
            if (path.Contains("$userdatalocal"))
            {
                workingPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return path.Replace("$userdatalocal", workingPath);
            }

            if (path.Contains("$userdata"))
            {
                workingPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return path.Replace("$userdata", workingPath);
            }

            if (path.Contains("$usercommondata"))
            {
                workingPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return path.Replace("$usercommondata", workingPath);
            }

            // GetTempPath ends with a separator, so "$temp\\a.log" gives a doubled separator,
            // which Windows accepts.
            if (path.Contains("$temp"))
            {
                return path.Replace("$temp", Path.GetTempPath());
            }

            if (path.Contains("$serverpfmims"))
            {
                ParseRegistryKeyWords(ConfigurationWords.ServerPFMims);
                return path.Replace("$serverpfmims", mimsGatewayInstallDir);
            }

            if (path.Contains("$pfmims"))
            {
                ParseRegistryKeyWords(ConfigurationWords.ServerPFMims);
                // Unlike the other placeholders, "$pfmims" is left in the path as text when the
                // folder is missing.
                if (!string.IsNullOrEmpty(mimsGatewayInstallDir) && Directory.Exists(mimsGatewayInstallDir))
                {
                    return path.Replace("$pfmims", mimsGatewayInstallDir);
                }
            }

            return path;
        }

        private static string GetDataRoot(string path)
        {
            ParseRegistryKeyWords(ConfigurationWords.DataRoot);

            return path.Replace("$data", dataRoot);
        }

        /// <summary>
        /// Sets the cached value first, so the registry write below sees a non-null value and
        /// persists it.
        /// </summary>
        internal static void SetLocalPath(ConfigurationWords pathKey, string pathValue)
        {
            switch (pathKey)
            {
                case ConfigurationWords.DataRoot:
                    dataRoot = pathValue;
                    SetDataRoot(ConfigurationWords.DataRoot, pathValue);
                    break;

                case ConfigurationWords.ServerDataRoot:
                    serverDataRoot = pathValue;
                    SetDataRoot(ConfigurationWords.ServerDataRoot, pathValue);
                    break;
                case ConfigurationWords.ApplicationRoot:
                    appPath = pathValue;
                    break;
                default:
                    // ServerPFMims cannot be set this way.
                    throw new Exception("Configuration Word enum does not exist");
            }
        }

        /// <summary>
        /// Fills the cache from the registry or the defaults on first use; later calls return the
        /// cached value.
        /// </summary>
        internal static string LocalPathValueFromEnum(ConfigurationWords pathKey)
        {
            switch (pathKey)
            {
                case ConfigurationWords.DataRoot:
                    if (dataRoot == null)
                        ParseRegistryKeyWords(pathKey);

                    return dataRoot;

                case ConfigurationWords.ServerDataRoot:
                    if (serverDataRoot == null)
                        ParseRegistryKeyWords(pathKey);

                    return serverDataRoot;

                case ConfigurationWords.ApplicationRoot:
                    if (appPath == null)
                        ParseRegistryKeyWords(pathKey);

                    return appPath;

                default:
                    throw new Exception("Configuration Word enum does not exist");
            }
        }
        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Do a quick check to see if string is a Context or not.
        /// This is important because windows will write files to the project folder 
        ///instead of the correct place if a connection string is passed as a pathway in the configpath tag.
        /// </summary>
        /// <param name="checkString">The string the user is trying to pass into localpath.</param>
        /// <returns></returns>
        internal static bool IsStringContext(string checkString)
        {
            try
            {
                // The literal "&quot;" must match the text exactly as passed in; checking is
                // case-insensitive. Null input throws and returns false.
                if (checkString.StartsWith("metadata=res://", StringComparison.CurrentCultureIgnoreCase) && checkString.EndsWith(";Journal Mode=WAL&quot;", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Sets the data root.
        /// </summary>
        /// <param name="configWord">The configword used to determine which to over right in the registry, only accepts enums specified directly before this method.</param>
        /// <param name="pathValue">The path value.</param>
        private static void SetDataRoot(ConfigurationWords configWord, string pathValue)
        {
            switch (configWord)
            {
                case ConfigurationWords.DataRoot:
                    // Only writes when a value is cached; SetLocalPath always sets the cache
                    // first.
                    if (dataRoot != null)
                    {
                        SetDataRoot(DATAROOTKEY, DATAROOTKEY6432, "DataRoot", pathValue);
                    }

                    break;
                case ConfigurationWords.ServerDataRoot:
                    if (serverDataRoot != null)
                    {
                        SetDataRoot(DATAROOTKEY, DATAROOTKEY6432, "ServerDataRoot", pathValue);
                    }

                    break;
            }
        }

        /// <summary>
        /// Sets the data root.
        /// </summary>
        /// <param name="regKey">The reg key.</param>
        /// <param name="regKey6432">The reg key6432.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="keyData">The key data.</param>
        private static void SetDataRoot(string regKey, string regKey6432, string keyName, string keyData)
        {
            try
            {
                RegistryKey subKey;
                // The presence of Wow6432Node is taken as a 64-bit system, and the value is
                // written under that node.
                using (RegistryKey wow6432Node = Registry.LocalMachine.OpenSubKey(WOW6432NODEKEY, false))
                {
                    if (wow6432Node == null)
                    {
                        subKey = Registry.LocalMachine.CreateSubKey(regKey);
                    }
                    else
                    {
                        subKey = Registry.LocalMachine.CreateSubKey(regKey6432);
                    }
                }

                // some installation were screwed up, writing data with trailing "\" or "/".  This cleans that up
                if (keyData.EndsWith("/") || keyData.EndsWith("\\"))
                {
                    keyData = keyData.Substring(0, keyData.Length - 1);
                }
                
                using (subKey)
                {
                    subKey?.SetValue(keyName, keyData);
                }
            }
            catch
            {
                // Failures writing to the registry are ignored.
            }
        }

        /// <summary>
        /// Each value is resolved once and cached for the life of the process; registry changes
        /// made later are not seen.
        /// </summary>
        private static void ParseRegistryKeyWords(ConfigurationWords configWord)
        {
            switch (configWord)
            {
                case ConfigurationWords.DataRoot:
                    if (dataRoot == null)
                    {
                        dataRoot = GetRegistryValue(DATAROOTKEY, DATAROOTKEY6432, "DataRoot");
                    }

                    // This also covers a registry value that is missing, empty or not a string,
                    // since each of those makes GetRegistryValue return null.
                    if (dataRoot == null)
                        dataRoot = DEFAULTDATAROOT;

                    break;
                case ConfigurationWords.ServerDataRoot:
                    if (serverDataRoot == null)
                    {
                        serverDataRoot = GetRegistryValue(DATAROOTKEY, DATAROOTKEY6432, "ServerDataRoot");
                    }

                    if (serverDataRoot == null)
                        serverDataRoot = DEFAULTSERVERROOT;

                    break;
                case ConfigurationWords.ApplicationRoot:
                    if (appPath == null)
                        appPath = AppPath;

                    break;
                case ConfigurationWords.ServerPFMims:
                    // The fallback path is always non-null, so the registry is read only once.
                    mimsGatewayInstallDir = mimsGatewayInstallDir ?? GetInstallLocation(MIMSINSTALLDIRKEY, MIMSINSTALLDIRKEY6432, SERVERINSTALLDIRVALUE, "MIMS");
                    break;
            }
        }

        /// <summary>
        /// Gets the install location.
        /// </summary>
        /// <param name="key">The reg key.</param>
        /// <param name="key6432">The reg key6432.</param>
        /// <param name="keyValue">The key value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        private static string GetInstallLocation(string key, string key6432, string keyValue, string defaultValue)
        {
            string gatewayInstallDir = GetRegistryValue(key, key6432, keyValue);

            if (string.IsNullOrEmpty(gatewayInstallDir))
            {
                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                // Get the folder appropriately, depending on 64-bit OS and process mode (32 or 64 bit), we may encounter a folder of ProgramFiles (x86)
                if (Is64bitOS() && Is64BitMode())
                {
                    // For example "C:\\Program Files" with "MIMS" gives "C:\\Program Files
                    // (x86)\\MIMS".
                    gatewayInstallDir = $"{programFiles} (x86)\\{defaultValue}";
                }
                else
                {
                    gatewayInstallDir = Path.Combine(programFiles, defaultValue);
                }
            }

            return gatewayInstallDir;
        }

        /// <summary>
        /// Determines whether this is a 64-bit mode.
        /// </summary>
        /// <returns></returns>
        private static bool Is64BitMode()
        {
            return Marshal.SizeOf(typeof(IntPtr)) == 8;
        }

        /// <summary>
        /// Determines whether this is a 64-bit OS.
        /// </summary>
        /// <returns></returns>
        private static bool Is64bitOS()
        {
            try
            {
                using (RegistryKey wow6432Node = Registry.LocalMachine.OpenSubKey(WOW6432NODEKEY, false))
                {
                    return wow6432Node != null;
                }
            }
            catch { return false; }
        }

        /// <summary>
        /// Attempts to get a key.
        /// </summary>
        /// <param name="regKey">The reg key.</param>
        /// <param name="regKey6432">The reg key6432.</param>
        /// <param name="keyValue">The key value.</param>
        /// <returns></returns>
        private static string GetRegistryValue(string regKey, string regKey6432, string keyValue)
        {
            try
            {
                string retVal = null;
                // Order matters: the Wow6432Node key in either hive wins over the plain key, and
                // HKLM wins over HKCU.
                RegistryKey pfmKey = Registry.LocalMachine.OpenSubKey(regKey6432, false) ?? // Wow6432Node key, under the HKEY_LOCAL_MACHINE hive
                                     Registry.CurrentUser.OpenSubKey(regKey6432, false) ?? // Wow6432Node key, under the HKEY_CURRENT_USER hive
                                     Registry.LocalMachine.OpenSubKey(regKey, false) ?? // plain key, under the HKEY_LOCAL_MACHINE hive
                                     Registry.CurrentUser.OpenSubKey(regKey, false); // plain key, under the HKEY_CURRENT_USER hive

                if (pfmKey != null)
                {
                    object objVal = pfmKey.GetValue(keyValue);
                    pfmKey.Close();

                    if (objVal == null)
                        return null;

                    // Non-string values, such as a DWORD, yield null, as does an empty string.
                    string value = objVal as string;

                    if (string.IsNullOrEmpty(value) == false)
                    {
                        retVal = value;

                        // some installation were screwed up, writing data with trailing "\" or "/".  This cleans that up
                        if (retVal.EndsWith("/") || retVal.EndsWith("\\"))
                        {
                            retVal = retVal.Substring(0, retVal.Length - 1);
                        }
                    }
                }

                return retVal;
            }
            catch
            {
                // Failures reading the registry yield no value.
                return null;
            }
        }

        /// <summary>
        /// Gets the directory of the entry assembly.
        /// </summary>
        private static string AppPath
        {
            get
            {
                return Path.GetDirectoryName(new Uri(Assembly.GetEntryAssembly().GetName().CodeBase).LocalPath);
            }
        }
        #endregion Private Methods
    }
}
