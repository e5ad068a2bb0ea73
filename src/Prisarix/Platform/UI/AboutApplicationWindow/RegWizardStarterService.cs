/*
 * Looks for RegWizard.exe in two places relative to appPath and starts the first copy found,
 * running from the folder that holds it. The Regwizard folder beside appPath is checked first,
 * then appPath's parent. If neither holds the file, no process starts.
 */
namespace Prisarix.Platform.UI.AboutApplicationWindow;

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.OperationSystem;

[Component]
public sealed class RegWizardStarterService : IRegWizardStarterService
{
  public void StartRegWizard()
  {
    try
    {
      var appPath = Assembly.GetExecutingAssembly().GetDirectory();

      var regWizardExeFile = "RegWizard.exe";

      // Path.GetFullPath resolves the .. segments, so for an appPath ending in bin this is the
      // Regwizard folder beside bin, and the next line gives bin's parent.
      var regWizardPathFromAssemblyPath = Path.GetFullPath(OS.PathCombiner.Combine(appPath, @"..\Regwizard\"));

      var regWizardPathFromOneUpAssStreamPath = Path.GetFullPath(OS.PathCombiner.Combine(appPath, @"..\"));

      // The runas verb asks for elevation, which applies only when UseShellExecute is true, and
      // here that holds only on Windows. With shell execution, WorkingDirectory is where the bare
      // FileName is looked up. Each branch below replaces the initial current directory before
      // starting.
      var psi = new ProcessStartInfo
      {
        UseShellExecute = OS.CurrentOS == OsType.Windows,
        WorkingDirectory = Environment.CurrentDirectory,
        FileName = regWizardExeFile,
        Verb = "runas"
      };

      var regWizardFullPathFromAssemblyPath =
        OS.PathCombiner.Combine(regWizardPathFromAssemblyPath, regWizardExeFile);
      // When both locations hold the file, the Regwizard folder wins and only one process is
      // started.
      if (File.Exists(regWizardFullPathFromAssemblyPath))
      {
        psi.WorkingDirectory = regWizardPathFromAssemblyPath;
        Process.Start(psi);
      }
      else
      {
        var regWizardFullPathFromOneUpAssStreamPath = OS.PathCombiner.Combine(regWizardPathFromOneUpAssStreamPath, regWizardExeFile);
        if (File.Exists(regWizardFullPathFromOneUpAssStreamPath))
        {
          psi.WorkingDirectory = regWizardPathFromOneUpAssStreamPath;
          Process.Start(psi);
        }
      }
    }
    catch (Exception)
    {
    }
  }
}
