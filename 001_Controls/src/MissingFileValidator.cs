/*
 * Checks that the files a media conversion needs are on disk and reports the missing ones.
 * CollectMissing gathers absent paths from several fixed name lists, each resolved against a
 * directory chosen by its flags, and FindMissing does the existence test for one directory.
 * EnsureFilesPresent fills in defaults for empty arguments and runs the check with the extra list
 * enabled. If anything is missing, it raises one exception that lists every missing path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
public static class MissingFileValidator
{
 public static string[] RequiredFilesPrimary = { StringTable.Get(-2080726248), StringTable.Get(-2080726263), StringTable.Get(-2080726022), StringTable.Get(-2080726063) };
 public static string[] RequiredFilesOptional = { StringTable.Get(-2080726071), StringTable.Get(-2080726106), StringTable.Get(-2080726124), StringTable.Get(-2080726131), StringTable.Get(-2080726425) };
 public static string[] RequiredFilesExtra = { StringTable.Get(-2080726463), StringTable.Get(-2080726478), StringTable.Get(-2080726490), StringTable.Get(-2080726497) };
 public static string[] RequiredFilesCommon = { StringTable.Get(-2080726284), StringTable.Get(-2080726292) };
 public static string[] RequiredFilesRoot = { StringTable.Get(-2080726305), StringTable.Get(-2080726284), StringTable.Get(-2080726292), StringTable.Get(-2080726263), StringTable.Get(-2080726248) };
 /// <summary>
 /// from adds the extra list and full skips the optional one; the primary, common and root lists,
 /// the effect file and the avformat file are always checked. The root list shares names with the
 /// common and primary lists, so a name can be reported twice when the effect directory equals
 /// pluginPath.
 /// </summary>
 public static List<string> CollectMissing(bool from, bool full, string pluginPath, string mediaPath, string effectPath, string avformatPath)
 {
   List<string> missingFiles = new List<string>();
   missingFiles.AddRange(FindMissing(pluginPath, RequiredFilesPrimary));
   if (!full)
   {
    missingFiles.AddRange(FindMissing(mediaPath, RequiredFilesOptional));
   }
   if (from)
   {
    missingFiles.AddRange(FindMissing(pluginPath, RequiredFilesExtra));
   }
   missingFiles.AddRange(FindMissing(pluginPath, RequiredFilesCommon));
   if (!File.Exists(effectPath))
   {
    missingFiles.Add(effectPath);
   }
   string d = Path.GetDirectoryName(effectPath);
   // GetDirectoryName gives null for a root or null path; in that case the root names are added as
   // bare names without being checked.
   if (d == null)
   {
    missingFiles.AddRange(RequiredFilesRoot);
   }
   else
   {
    missingFiles.AddRange(FindMissing(d, RequiredFilesRoot));
   }
   // A relative avformat path is resolved under pluginPath, but the path is reported as it was
   // given.
   if (!File.Exists(Path.IsPathRooted(avformatPath) ? avformatPath : Path.Combine(pluginPath, avformatPath)))
   {
    missingFiles.Add(avformatPath);
   }
   return missingFiles;
  }
  private static List<string> FindMissing(string basePath, IEnumerable<string> files)
  {
   var missingFiles = new List<string>();
   foreach (string fileName in files)
   {
      // An empty base leaves the name relative to the working directory; the combined path, not
      // the bare name, is what gets reported.
      string path = string.IsNullOrEmpty(basePath) ? fileName : Path.Combine(basePath, fileName);
      if (!File.Exists(path))
      {
       missingFiles.Add(path);
      }
   }
   return missingFiles;
  }
  public static void EnsureFilesPresent(string mediaDevice, string mediaPath, string pluginPath, bool full, string effectPath)
  {
   var assemblyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
   if (string.IsNullOrEmpty(mediaDevice)) mediaDevice = StringTable.Get(-2080726359);
   if (string.IsNullOrEmpty(mediaPath)) mediaPath = StringTable.Get(-2080726379);
   if (string.IsNullOrEmpty(pluginPath)) pluginPath = assemblyDir;
   // The assembly directory goes in as the plugin directory and pluginPath as the media directory,
   // and the extra list is always checked.
   var missingFiles = CollectMissing(true, full, assemblyDir, pluginPath, effectPath, Path.Combine(mediaPath, mediaDevice + StringTable.Get(-2080726397)));
   if (missingFiles.Count > 0)
   {
      StringBuilder builder = new StringBuilder(StringTable.Get(-2080726386));
      builder.AppendLine();
      foreach (string missingFile in missingFiles)
      {
      builder.AppendLine(StringTable.Get(-2080719543) + missingFile);
      }
      builder.AppendLine(StringTable.Get(-2080719560) + assemblyDir);
      throw new Exception(builder.ToString());
   }
 }
}
