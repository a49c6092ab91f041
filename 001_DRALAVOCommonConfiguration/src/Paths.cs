/*
 * Makes path handling public by passing each call to PathsInternal, which fills in keywords such
 * as "$data" from cached values, the registry or defaults. Enum keys are cast by number, so only
 * values 0 to 2 match handled internal cases.
 */
namespace DRALAVO.Common.Configuration
{
      public enum ConfigurationWords
      {
            DataRoot = 0,
            ServerDataRoot = 1,
            ApplicationRoot = 2,
            SourceRoot = 3,
            DataRootProfiles = 4,
            ServerPFGS = 5
      }

      public class Paths
      {
            public static string GetLocalPath(string path)
            {
                  return PathsInternal.GetLocalPath(path);
            }

            /// <summary>
            /// Values 3 to 5 hit the internal default case and throw; DataRoot and ServerDataRoot
            /// are also saved to the registry.
            /// </summary>
            public static void SetLocalPath(ConfigurationWords pathKey, string pathValue)
            {
                  PathsInternal.SetLocalPath((PathsInternal.ConfigurationWords)pathKey, pathValue);
            }

            public static string LocalPathValueFromEnum(ConfigurationWords pathKey)
            {
                  return PathsInternal.LocalPathValueFromEnum((PathsInternal.ConfigurationWords)pathKey);
            }

            public static bool IsStringContext(string checkString)
            {
                  return PathsInternal.IsStringContext(checkString);
            }
      }
}
