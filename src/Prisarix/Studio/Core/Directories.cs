/*
 * Works out the per-user settings directory and copies default setting files into it from the
 * "Settings" folder under the path that the user-data-path service reports. LocalUserSettings
 * builds the directory from the roaming ApplicationData folder, the company, the application name
 * and a version string, and caches it after it first succeeds. CreateLocalUserSettingsDirectory
 * and MoveLocalSettings both get their target directory from LocalUserSettings.
 * CopyFileFromSettingsTo reads from the same Settings folder but writes to a path the caller
 * chooses.
 */
using System;
using System.IO;
using System.Threading;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Platform.Application;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
namespace Prisarix.Studio.Core;
[Component]
public sealed class Directories : IDirectories
{
    private readonly IAppInfo _appInfo;
    private readonly IApplicationInformation _applicationInformation;
    private readonly IApplicationUserDataPath _applicationUserDataPath;
    const string SettingsFolder = "Settings";
    /// <summary>
    /// Cached result of LocalUserSettings. It is stored only when every part is non-empty, so an
    /// empty result is recomputed on the next read.
    /// </summary>
    string _localUserSettings;
    #region Constructor for setup
    public Directories(IAppInfo appInfo, IApplicationInformation applicationInformation, IApplicationUserDataPath applicationUserDataPath)
    {
        Guard.ThrowIf.Argument.IsNull(appInfo, nameof(appInfo));
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        Guard.ThrowIf.Argument.IsNull(applicationUserDataPath, nameof(applicationUserDataPath));
        _appInfo = appInfo;
        _applicationInformation = applicationInformation;
        _applicationUserDataPath = applicationUserDataPath;
    }
    #endregion
    /// <summary>
    /// Returns the user-data path from the injected service, not a path derived from the
    /// executable. Both copy methods look for their default files in its Settings subfolder.
    /// </summary>
    public string ProgramInstallation => _applicationUserDataPath.UserDataPath;
    public void CreateLocalUserSettingsDirectory()
    {
        var fullDir = LocalUserSettings;
        if (!Directory.Exists(fullDir))
        {
            Directory.CreateDirectory(fullDir);
        }
    }
    public string LocalUserSettings
    {
        get
        {
            if (!string.IsNullOrEmpty(_localUserSettings))
            {
                return _localUserSettings;
            }
            string applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var versionUserSettings = SettingsVersion;
            // If any part is missing, the result is an empty string rather than a partial path,
            // and it is not cached. For example, company C, application A and version 2.1 give
            // ApplicationData\C\A\2.1.
            if (string.IsNullOrEmpty(_appInfo.Company) || string.IsNullOrEmpty(_applicationInformation.ApplicationName) || string.IsNullOrEmpty(versionUserSettings))
            {
                return string.Empty;
            }
            _localUserSettings = OS.PathCombiner.Combine(applicationDataPath, _appInfo.Company,
                _applicationInformation.ApplicationName, versionUserSettings);
            if (string.IsNullOrEmpty(_localUserSettings))
            {
                throw new NullReferenceException("LocalUserSettings in Directories is empty");
            }
            return _localUserSettings;
        }
    }

    /// <summary>
    /// Prefers the application's ShortVersion and falls back to _appInfo.Version when ShortVersion
    /// is null or empty. Settings therefore go into a separate folder for each version.
    /// </summary>
    private string SettingsVersion
    {
        get
        {
            var shortVersion = _applicationInformation.ShortVersion;

            if (!string.IsNullOrEmpty(shortVersion))
            {
                return shortVersion;
            }
            return _appInfo.Version;

        }
    }

    /// <summary>
    /// Copies the default file only when the user has no copy yet and the default exists, so an
    /// existing user file is never overwritten. The source file stays where it is. The target
    /// directory is created first if needed.
    /// </summary>
    public void MoveLocalSettings(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return;
        }
        var settingsDir = OS.PathCombiner.Combine(ProgramInstallation, SettingsFolder);
        var localUserFile = OS.PathCombiner.Combine(LocalUserSettings, fileName);
        var programFile = OS.PathCombiner.Combine(settingsDir, fileName);
        if (!File.Exists(localUserFile) && File.Exists(programFile))
        {
            if (!Directory.Exists(LocalUserSettings))
            {
                Directory.CreateDirectory(LocalUserSettings);
            }
            File.Copy(programFile, localUserFile);
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Only the file name part of destinationPath is used to choose the source in Settings. A
    /// missing source raises FileNotFoundException, and File.Copy without an overwrite flag throws
    /// if the destination already exists.
    /// </summary>
    public void CopyFileFromSettingsTo([NotNull] string destinationPath)
    {
        Guard.ThrowIf.Argument.IsNull(destinationPath, nameof(destinationPath));
        string fileName = Path.GetFileName(destinationPath);
        var sourcePath = OS.PathCombiner.Combine(ProgramInstallation, SettingsFolder, fileName);
        if (!File.Exists(sourcePath))
        {
            throw new FileNotFoundException(sourcePath);
        }
        File.Copy(sourcePath, destinationPath);
    }
}
