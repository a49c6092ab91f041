using System;
using System.Linq;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;

namespace DRALAVO.Common.Configuration
{
      /// <summary>
      /// Resolved roots are cached in static fields after the first lookup, so later registry edits
      /// are not seen until the process restarts.
      /// </summary>
      internal class PathsInternal
      {
            internal enum ConfigurationWords
            {
                  DataRoot = 0,
                  ServerDataRoot = 1,
                  ApplicationRoot = 2,
                  ServerPFMims = 6,
            }

            #region Constants
            private const string DATAROOTKEY = @"Software\Northwind Utilities Group\MIMS\Paths";
            private const string DATAROOTKEY6432 = @"Software\Wow6432Node\Northwind Utilities Group\MIMS\Paths";

            private const string MIMSINSTALLDIRKEY = @"Software\Northwind Utilities Group\MIMS\Products\MIMS Gateway";
            private const string MIMSINSTALLDIRKEY6432 = @"Software\Wow6432Node\Northwind Utilities Group\MIMS\Products\MIMS Gateway";
            private const string SERVERINSTALLDIRVALUE = "InstallDir";
            private const string DEFAULTDATAROOT = @"C:\GISData";
            private const string DEFAULTSERVERROOT = @"C:\GISDataServer";
            private const string WOW6432NODEKEY = @"Software\Wow6432Node";
            #endregion

            #region Members

            private static string serverDataRoot;
            private static string dataRoot;
            private static string appPath;
            private static string mimsGatewayInstallDir;
            #endregion

            #region Public Static Functions
            /// <summary>
            /// Only the first token that matches is expanded, and every occurrence of that token is
            /// replaced. For example, "$data\Maps" with no registry value gives "C:\GISData\Maps".
            /// </summary>
            internal static string GetLocalPath(string path)
            {
                  if (path != null)
                  {
                        if (path.Contains("$data"))
                        {
                              return GetDataRoot(path);
                        }
                        else if (path.Contains("$serverdata"))
                        {
                              ParseRegistryKeyWords(ConfigurationWords.ServerDataRoot);
                              return path.Replace("$serverdata", serverDataRoot);
                        }
                        else if (path.Contains("$app"))
                        {
                              ParseRegistryKeyWords(ConfigurationWords.ApplicationRoot);
                              return path.Replace("$app", appPath);
                        }
                        else if (path.Contains("$userdatalocal"))
                        {
                              var special = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                              return path.Replace("$userdatalocal", special);
                        }
                        else if (path.Contains("$userdata"))
                        {
                              var special = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                              return path.Replace("$userdata", special);
                        }
                        else if (path.Contains("$usercommondata"))
                        {
                              var special = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                              return path.Replace("$usercommondata", special);
                        }
                        else if (path.Contains("$temp"))
                        {
                              // GetTempPath ends with a separator, so "$temp\x" becomes a path
                              // with a doubled separator.
                              return path.Replace("$temp", Path.GetTempPath());
                        }
                        else if (path.Contains("$serverpfmims"))
                        {
                              ParseRegistryKeyWords(ConfigurationWords.ServerPFMims);
                              return path.Replace("$serverpfmims", mimsGatewayInstallDir);
                        }
                        else if (path.Contains("$pfmims"))
                        {
                              ParseRegistryKeyWords(ConfigurationWords.ServerPFMims);
                              // The path is left unchanged when the install folder cannot be found
                              // on disk, so callers still see the token.
                              if (!string.IsNullOrEmpty(mimsGatewayInstallDir) && Directory.Exists(mimsGatewayInstallDir))
                              {
                                    return path.Replace("$pfmims", mimsGatewayInstallDir);
                              }
                        }
                  }
                  return path;
            }

            private static string GetDataRoot(string path)
            {
                  ParseRegistryKeyWords(ConfigurationWords.DataRoot);
                  return path.Replace("$data", dataRoot);
            }
            #endregion

            #region "Public Static Functions"

            /// <summary>
            /// The field is assigned before SetDataRoot runs because SetDataRoot only writes to the
            /// registry when that field is non-null. A null value clears the cache and is not
            /// saved.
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

                        // ApplicationRoot is kept in memory only and is never written to the
                        // registry.
                        case ConfigurationWords.ApplicationRoot:
                              appPath = pathValue;
                              break;

                        default:
                              throw new Exception("Configuration Word enum does not exist");
                  }
            }

            /// <summary>
            /// A null root triggers a registry lookup. DataRoot and ServerDataRoot then fall back
            /// to their defaults, so they never return null.
            /// </summary>
            internal static string LocalPathValueFromEnum(ConfigurationWords pathKey)
            {
                  switch (pathKey)
                  {
                        case ConfigurationWords.DataRoot:
                              if (dataRoot == null)
                              {
                                    ParseRegistryKeyWords(pathKey);
                              }
                              return dataRoot;
                        case ConfigurationWords.ServerDataRoot:
                              if (serverDataRoot == null)
                              {
                                    ParseRegistryKeyWords(pathKey);
                              }
                              return serverDataRoot;
                        case ConfigurationWords.ApplicationRoot:
                              if (appPath == null)
                              {
                                    ParseRegistryKeyWords(pathKey);
                              }
                              return appPath;
                        default:
                              throw new Exception("Configuration Word enum does not exist");
                  }
            }

            internal static Boolean IsStringContext(string checkString)
            {
                  try
                  {
                        // The end marker is the literal text "&quot;", which matches a value taken
                        // unescaped from XML config. Null input throws here and is reported as
                        // false.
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
            #endregion

            #region Helper Functions

            #region "Setting Local Functions"

            /// <summary>
            /// Overloaded function to set DatabaseRoot and ServerDatabaseRoot.  Checks whether the value needs to be saved and then calls another overloaded function to complete the save process.
            /// </summary>
            /// <param name="configWord">The enum specifying dataRoot or serverDataRoot</param>
            /// <param name="pathValue">The value we want to save against dataRoot or serverDataRoot</param>
            private static void SetDataRoot(ConfigurationWords configWord, string pathValue)
            {
                  switch (configWord)
                  {
                        case ConfigurationWords.DataRoot:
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
                        default:
                              break;

                  }
            }


            /// <summary>
            /// Overloaded function for setting the registry data based on either DatabaseRoot or ServerDatabaseRoot.  Steps are as follows:
            /// 1) Open the registry key to save off the required value
            /// 2) Strip any slash character off the end of the provided string
            /// 3) Save off the new value to the appropriate key/name pair
            /// </summary>
            /// <param name="regKey">The key within the registry store that we want to save</param>
            /// <param name="regKey6432">The 6432 key within the registry</param>
            /// <param name="keyName">The key name so we know what data we're saving against</param>
            /// <param name="keyData">The new data we want to save</param>
            private static void SetDataRoot(string regKey, string regKey6432, string keyName, string keyData)
            {
                  // Registry failures, such as lacking rights to write HKLM, are swallowed, so the
                  // new root lasts only in memory.
                  try
                  {
                        RegistryKey regVal;
                        // The Wow6432Node key is used when it exists, and that key is taken to
                        // mean a 64-bit OS.
                        using (RegistryKey wow6432Node = Registry.LocalMachine.OpenSubKey(WOW6432NODEKEY, false))
                        {
                              if (wow6432Node == null)
                              {//this is a 32 bit os
                                    regVal = Registry.LocalMachine.CreateSubKey(regKey);
                              }
                              else
                              {//64 bit os
                                    regVal = Registry.LocalMachine.CreateSubKey(regKey6432);
                              }
                        }
                        // Only one trailing separator is trimmed. "C:\GISData\" is saved as
                        // "C:\GISData", which matches the form GetRegistryValue returns.
                        if (keyData.EndsWith("/") || keyData.EndsWith(@"\"))
                        {
                              keyData = keyData.Substring(0, keyData.Length - 1);
                        }
                        using (regVal)
                        {
                              regVal.SetValue(keyName, keyData);
                        }
                  }
                  catch
                  {
                  }
            }

            #endregion

            #region "Getting Local Functions"

            /// <summary>
            /// A function that looks at each state of the enum passed in and retrieves any data from the registry 
            /// </summary>
            /// <param name="configWord">The enum specifying which value to retrieve</param>
            private static void ParseRegistryKeyWords(ConfigurationWords configWord)
            {
                  switch (configWord)
                  {
                        case ConfigurationWords.DataRoot:
                              // Once set, by a lookup or by SetLocalPath, the value is never read
                              // again from the registry.
                              if (dataRoot == null)
                              {
                                    dataRoot = GetRegistryValue(DATAROOTKEY, DATAROOTKEY6432, "DataRoot");
                              }
                              // Just in case the registry value doesn't exist, or doesn't have a value.
                              if (dataRoot == null)
                              {
                                    dataRoot = DEFAULTDATAROOT;
                              }
                              break;

                        case ConfigurationWords.ServerDataRoot:
                              if (serverDataRoot == null)
                              {
                                    serverDataRoot = GetRegistryValue(DATAROOTKEY, DATAROOTKEY6432, "ServerDataRoot");
                              }
                              // Just in case the registry value doesn't exist, or doesn't have a value.
                              if (serverDataRoot == null)
                              {
                                    serverDataRoot = DEFAULTSERVERROOT;
                              }
                              break;

                        case ConfigurationWords.ApplicationRoot:
                              if (appPath == null)
                              {
                                    appPath = AppPath;
                              }
                              break;

                        // No default is applied here. GetInstallLocation already returns a Program
                        // Files path when the registry has nothing.
                        case ConfigurationWords.ServerPFMims:
                              if (mimsGatewayInstallDir == null)
                              {
                                    mimsGatewayInstallDir = GetInstallLocation(MIMSINSTALLDIRKEY, MIMSINSTALLDIRKEY6432, SERVERINSTALLDIRVALUE, "MIMS");
                              }
                              break;

                        default:
                              break;
                  }
            }

            /// <summary>
            /// This function gets the install location of products based on the key, and default location, passed in.
            /// </summary>
            /// <param name="key">The registry key to find the install location</param>
            /// <param name="key6432">The registry key for 6432 to find the install location</param>
            /// <param name="keyValue">The name of the registry value to get the install location from the key</param>
            /// <param name="defaultValue">The default folder, Ex: 'MIMS'</param>
            private static string GetInstallLocation(string key, string key6432, string keyValue, string defaultValue)
            {
                  var val = GetRegistryValue(key, key6432, keyValue);
                  if (string.IsNullOrEmpty(val))
                  {
                        var programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                        // In a 64-bit process on a 64-bit OS, ProgramFiles is the 64-bit folder,
                        // so " (x86)" is appended to reach the 32-bit one. For example,
                        // "C:\Program Files" becomes "C:\Program Files (x86)\MIMS".
                        if (Is64bitOS() && Is64BitMode())
                        {
                              val = string.Format(@"{0} (x86)\{1}", programFiles, defaultValue);
                        }
                        else
                        {
                              val = Path.Combine(programFiles, defaultValue);
                        }
                  }
                  return val;
            }

            private static bool Is64BitMode()
            {
                  // IntPtr is 8 bytes only in a 64-bit process.
                  return Marshal.SizeOf(typeof(IntPtr)) == 8;
            }
            /// <summary>
            /// Determines whether O/S is 64bit
            /// </summary>
            /// <returns>True if the O/S is 64bit</returns>
            private static bool Is64bitOS()
            {
                  try
                  {
                        // True if a 64bit OS.  Check Native 64 bit key, just to be safe
                        using (RegistryKey wow6432Node = Registry.LocalMachine.OpenSubKey(WOW6432NODEKEY, false))
                        {
                              if (wow6432Node == null)
                              {
                                    return false;
                              }
                              else
                              {
                                    return true;
                              }
                        }
                  }
                  catch
                  {
                        return false;
                  }
            }

            /// <summary>
            /// Overloaded function gets the correct registry value based on the passed in key and value.  First we determine if we have a 32bit/64bit system, then we find out what level the entry should be at, either User or Machine.
            /// Based on the information we retrieve back, the registry entry is passed into the next function for further value parsing
            /// </summary>
            /// <param name="regKey">The key where the registry entry resides</param>
            /// <param name="regKey6432">The sub key where the entry resides for a 64bit system</param>
            /// <param name="keyValue">What value needs to be retrieved</param>
            /// <returns>The registry value we found or NULL if nothing is found</returns>
            private static string GetRegistryValue(string regKey, string regKey6432, string keyValue)
            {
                  // Lookup order is HKLM Wow6432Node, HKCU Wow6432Node, HKLM, then HKCU. The first
                  // key that exists wins even if it lacks the value, so later hives are not
                  // consulted.
                  try
                  {
                        string retVal = null;
                        RegistryKey regVal = null;

                        // First check for Native 64 bit HKLM
                        regVal = Registry.LocalMachine.OpenSubKey(regKey6432, false);
                        if (regVal == null)
                        {
                              // Now check for Native 64 bit HKCU
                              regVal = Registry.CurrentUser.OpenSubKey(regKey6432, false);
                              if (regVal == null)
                              {
                                    // Now check for Native 32 bit HKLM
                                    regVal = Registry.LocalMachine.OpenSubKey(regKey, false);

                                    if (regVal == null)
                                    {
                                          // Finally check for Native 32 bit HKCU
                                          regVal = Registry.CurrentUser.OpenSubKey(regKey, false);
                                    }
                              }
                        }

                        if (regVal != null)
                        {
                              // Get key value
                              object regObject = regVal.GetValue(keyValue);
                              regVal.Close();
                              if (regObject != null)
                              {
                                    string value;

                                    // A non-string value gives null here, which is not
                                    // String.Empty, so EndsWith below throws and the catch returns
                                    // null. An empty string also yields null.
                                    if ((value = regObject as string) != String.Empty)
                                    {
                                          retVal = value;

                                          // If user inadvertantly enters a slash at the end of the value AND we're trying to verify that the file exists, this will cause the action to fail silently
                                          if (retVal.EndsWith("/") || retVal.EndsWith(@"\"))
                                          {
                                                retVal = retVal.Substring(0, retVal.Length - 1);
                                          }
                                    }
                              }
                        }
                        return retVal;
                  }
                  catch
                  {
                        return null;
                  }
            }

            #endregion
            #endregion

            #region Properties
            private static string AppPath
            {
                  get
                  {
                        return Path.GetDirectoryName(new Uri(Assembly.GetEntryAssembly().GetName().CodeBase).LocalPath);
                  }
            }
            #endregion
      }
}
