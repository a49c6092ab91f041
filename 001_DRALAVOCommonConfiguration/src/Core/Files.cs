using System.IO;
using System;
using DRALAVO.Common.Logging;
using System.Reflection;

namespace DRALAVO.Common.Configuration.Core
{
      /// <summary>
      /// File helpers that tolerate locked files by renaming them aside instead of failing.
      /// </summary>
      public class Files
      {
            /// <summary>
            /// Try to delete a file, but if it is locked/in-use, move it so the next application start can delete it
            /// </summary>
            /// <param name="fileName">File to delete</param>
            /// <returns>True if the file was deleted (or, it never existed), false if it will get deleted later</returns>
            public static bool SafeDeleteFile(string fileName)
            {
                  string rename = string.Empty;
                  try
                  {
                        Log.InfoFormat("Deleting file '{0}'", fileName);
                        if (!File.Exists(fileName))
                        {
                              Log.DebugFormat("File '{0}' does not exist, ignoring delete", fileName);
                              return true;
                        }

                        // A read-only file cannot be deleted, so the flag is cleared first. All
                        // other attributes are dropped along with it.
                        if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {

                              File.SetAttributes(fileName, FileAttributes.Normal);
                        }

                        rename = Path.GetDirectoryName(fileName);

                        // Do not pull these values from the configuration.  It might not be initialized at all points in the life cycle that this method can be invoked.
                        rename = Path.Combine(rename, Guid.NewGuid().ToString() + ".del");

                        // If this move fails, the file keeps its name and false is returned, so
                        // callers must treat the name as still taken.
                        File.Move(fileName, rename);
                  }
                  catch
                  {
                        /* the file is still in use, or the rename just failed */
                        Log.DebugFormat("Unable to rename file '{0}' to '{1}', file will get deleted in the future", fileName, rename);
                        return false;
                  }

                  // If this delete fails, the original name is already free. False then only means
                  // a ".del" file remains.
                  try
                  {
                        File.Delete(rename);
                  }
                  catch
                  {
                        Log.DebugFormat("Unable to delete file '{0}', file will get deleted in the future", rename);
                        return false;
                  }

                  return true;
            }

            /// <summary>
            /// Moves a source file to target, deleting any existing file.
            /// </summary>
            /// <returns>If the file move/replace was successful.</returns>
            public static bool SafeMoveFile(string source, string target)
            {
                  try
                  {
                        Log.Enter();
                        bool sourcefileExists = File.Exists(source);
                        bool targetfileExists = File.Exists(target);

                        Log.Log(string.Format("Source file {0} exists = {1}", source, sourcefileExists.ToString()));
                        Log.Log(string.Format("Target file {0} exists = {1}", target, targetfileExists.ToString()));

                        string targetDirectory = Path.GetDirectoryName(Path.GetFullPath(target));

                        // Ensure Directory Exists.
                        if (!Directory.Exists(targetDirectory))
                        {
                              // This creates any intermediate directories
                              Directory.CreateDirectory(targetDirectory);
                        }

                        // The target must be gone before copying, because File.Copy without
                        // overwrite throws when the target exists. A target renamed aside but not
                        // yet deleted has freed its name, so the move goes on.
                        if (File.Exists(target) && !SafeDeleteFile(target) && File.Exists(target))
                        {
                              // Needed if the target is locked
                              Log.LogFormat("Unable to delete '{0}' so it can be overwritten, will be attempted on next sync", target, LogLevel.Warn);
                              return false;
                        }

                        targetfileExists = File.Exists(target);
                        Log.Log(string.Format("Target file {0} exists = {1}", target, targetfileExists.ToString()));

                        // Copying then deleting, instead of File.Move, lets the move succeed when
                        // the source is locked for delete but readable.
                        File.Copy(source, target);

                        sourcefileExists = File.Exists(source);
                        targetfileExists = File.Exists(target);

                        Log.Log(string.Format("Source file {0} exists = {1}", source, sourcefileExists.ToString()));
                        Log.Log(string.Format("Target file {0} exists = {1}", target, targetfileExists.ToString()));

                        // The result is ignored. A source that cannot be removed still counts as
                        // success because the target is already in place.
                        Files.SafeDeleteFile(source);

                        sourcefileExists = File.Exists(source);
                        Log.Log(string.Format("Source file {0} exists = {1}", source, sourcefileExists.ToString()));
                        Log.Log(string.Format("Target file {0} exists = {1}", target, targetfileExists.ToString()));

                        return true;
                  }
                  catch (Exception ex)
                  {
                        Log.LogException(ex);
                        return false;
                  }
                  finally
                  {
                        Log.Exit();
                  }
            }

            static readonly ILogger2 Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      }
}
