/*
 * Writes usage events to a log file under the local user settings directory, doing nothing unless
 * UseUserExperience is set. StartSession writes a session header, and Log appends command start
 * and end records tagged with the current project Guid. Send renames the active log to a
 * timestamped file, then runs InternalSend on a background task. InternalSend scans for
 * timestamped files and deletes each one, with its .gz sibling, only when UploadUserExp reports
 * success. File errors are swallowed throughout, so logging never reaches the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.Platform.UserExperience
{
  public static class UserExperienceService
  {
    private const string FileName = "userexperience";

    private static Session _curSession;
    private static Guid _curProjectGuid;

    /// <summary>
    /// Defaults to false, which makes AppendLineToLogFile and InternalSend no-ops.
    /// </summary>
    public static bool UseUserExperience { get; set; } = false;

    [SuppressMessage("ReSharper", "EmptyGeneralCatchClause")]
    public static void Send()
    {
      try
      {
        if (File.Exists(FilePath))
        {
          // Renaming the active log before sending means new lines start a fresh file while the
          // old one waits for upload.
          File.Move(FilePath, GetTempFilePath());
        }

        Task.Factory.StartNew(InternalSend);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Builds userexperience_&lt;ticks&gt;.log, which matches the userexperience_*.log pattern in
    /// InternalSend, while the active userexperience.log does not.
    /// </summary>
    private static string GetTempFilePath()
    {
      var path = OS.PathCombiner.Combine(CwPlatform.ResolveNotNull<IDirectories>().LocalUserSettings,
        $@"{FileName}_{DateTime.Now.Ticks}.log");
      if (string.IsNullOrEmpty(path))
      {
        throw new Exception("result empty");
      }

      return path;
    }

    [SuppressMessage("ReSharper", "LocalizableElement")]
    public static void StartSession()
    {
      _curSession = new Session();
      // A fresh DateTimeFormatInfo with "." and ":" separators makes the start time's date
      // separators dots, whatever the current culture is.
      var format = new DateTimeFormatInfo();
      format.DateSeparator = ".";
      format.TimeSeparator = ":";
      AppendLineToLogFile(string.Format("Session:{1}{0}SessionTime:{2}{0}Product:{3}{0}Version:{4}",
        Environment.NewLine,
        _curSession.Guid,
        _curSession.StartTime.ToString(format),
        _curSession.AppName,
        _curSession.ProductVersion));
    }

    public static void SetProjectGuid(Guid prGuid)
    {
      _curProjectGuid = prGuid;
    }

    /// <summary>
    /// Writes "Start:" or "End:" plus the current project Guid on one line, then the command's log
    /// text on the next.
    /// </summary>
    public static void Log(CommandDiagnosticInfo commandInfo, bool endCommand = false)
    {
      AppendLineToLogFile(
        $@"{(endCommand ? "End" : "Start")}:{_curProjectGuid}{Environment.NewLine}{commandInfo.GetStringForLog()}");
    }

    private static string FilePath
    {
      get
      {
        var path = OS.PathCombiner.Combine(CwPlatform.ResolveNotNull<IDirectories>().LocalUserSettings, FileName + ".log");
        if (string.IsNullOrEmpty(path))
        {
          throw new NullReferenceException("FilePath in UserExperienceService");
        }

        return path;
      }
    }

    [SuppressMessage("ReSharper", "LocalizableElement")]
    private static void AppendLineToLogFile(string logString)
    {
      if (!UseUserExperience)
      {
        return;
      }

      try
      {
        // Creates the log if it is missing and appends otherwise; the using block closes the file
        // after each line.
        using (var sw = !File.Exists(FilePath) ? File.CreateText(FilePath) : File.AppendText(FilePath))
        {
          sw.WriteLine(logString);
        }
      }
      catch
      {
      }
    }

    [SuppressMessage("ReSharper", "EmptyGeneralCatchClause")]
    private static void Clear(string fileName)
    {
      if (File.Exists(fileName))
      {
        File.Delete(fileName);
      }

      var gzipFileName = fileName + ".gz";

      if (File.Exists(gzipFileName))
      {
        File.Delete(gzipFileName);
      }
    }

    /// <summary>
    /// Writes name.gz beside the file, skipping hidden files and files that already have the .gz
    /// extension.
    /// </summary>
    private static void Compress(FileInfo fi)
    {
      using (var fs = fi.OpenRead())
      {
        if ((File.GetAttributes(fi.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden &
            (fi.Extension != ".gz"))
        {
          using (var fileStream = File.Create(fi.FullName + ".gz"))
          {
            using (var gzipStream = new GZipStream(fileStream, CompressionMode.Compress))
            {
              fs.CopyTo(gzipStream);
              System.Diagnostics.Trace.WriteLine(
                $@"Compressed {fi.Name} from {fi.Length.ToString()} to {fileStream.Length.ToString()} bytes.");
            }
          }
        }
      }
    }

    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    private static bool UploadUserExp(FileInfo fileInfo)
    {
      return false;
    }

    [SuppressMessage("ReSharper", "EmptyGeneralCatchClause")]
    public static void InternalSend()
    {
      if (!UseUserExperience)
      {
        return;
      }

      try
      {
        var directoryInfo = new DirectoryInfo(CwPlatform.ResolveNotNull<IDirectories>().LocalUserSettings);
        // Only timestamped files produced by Send match this pattern; the active log is never
        // picked up.
        foreach (var fileInfo in directoryInfo.GetFiles($@"{FileName}_*.log"))
        {
          if (UploadUserExp(fileInfo))
          {
            Clear(fileInfo.FullName);
          }
        }
      }
      catch
      {
      }
    }
  }
}
