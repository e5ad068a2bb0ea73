/*
 * Base for application-information classes that work out the program data path in one of two ways.
 * Debug builds use a fixed path relative to the working directory. Release builds read the path
 * from registry values under an install key, and the same call also sets ProductVersion. The
 * constructor checks its arguments, stores the key path and provider, and then calls both
 * conditional setters. GetApplicationName reads ProductName from the same key.
 */
using System;
using System.Diagnostics;
using System.IO;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Platform.IO;
using Prisarix.Utils;
namespace Prisarix.Studio.Utils;
public abstract class ApplicationInformationDbEditorBase : ApplicationInformationBase
{
    /// <summary>
    /// Registry key path, kept after construction so that GetApplicationName can read ProductName
    /// from it.
    /// </summary>
    private readonly string _installRegPath;
    private string _programDataPath;
    private readonly IRegistryDataProvider _registryDataProvider;
    #region Implementation of IApplicationInformation
    public override string ProgramDataPath => _programDataPath;
    #endregion
    protected ApplicationInformationDbEditorBase([NotNull] string userDataDirectoryName, [NotNull] string installRegPath,
        [NotNull] IRegistryDataProvider registryDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(registryDataProvider, nameof(registryDataProvider));
        if (string.IsNullOrEmpty(userDataDirectoryName))
        {
            throw new ArgumentException("userDataDirectoryName");
        }
        if (string.IsNullOrEmpty(installRegPath))
        {
            throw new ArgumentException("installRegPath");
        }
        _installRegPath = installRegPath;
        _registryDataProvider = registryDataProvider;
        // Each call is compiled only in its own build configuration, so exactly one of them
        // sets _programDataPath.
        SetDbDirectoryDebug(userDataDirectoryName);
        SetDbDirectoryRelease(installRegPath);
    }
    [Conditional("DEBUG")]
    private void SetDbDirectoryDebug([NotNull] string userDataDirectoryName)
    {
        // The path is resolved against the process working directory, not the executable's
        // location, so the result depends on where the process is started.
        const string rootwinUserData = @"..\..\..\..\WelterenCW\";
        const string userDataPath = @"UserData\ru\";

        var origDataUserPath = OS.PathCombiner.Combine(Directory.GetCurrentDirectory(), rootwinUserData,
            userDataDirectoryName, userDataPath);
        _programDataPath = origDataUserPath;
    }
    [Conditional("RELEASE")]
    private void SetDbDirectoryRelease(string installRegPath)
    {
        // CommonUserData must be non-empty, otherwise construction fails. CurVer is read only in
        // this release path, so ProductVersion is not set by this class in debug builds.
        _programDataPath = _registryDataProvider.GetRegistryKeyValue(installRegPath, "CommonUserData");
        if (string.IsNullOrEmpty(_programDataPath))
        {
            throw new Exception("Invalid CommonUserData value");
        }
        ProductVersion = _registryDataProvider.GetRegistryKeyValue(installRegPath, "CurVer");
    }
    /// <summary>
    /// Returns the ProductName value under the install key. If the value is empty, it throws
    /// ArgumentException with the key path as its message.
    /// </summary>
    protected string GetApplicationName(string defaultAppName)
    {
        var registryKeyValue = _registryDataProvider.GetRegistryKeyValue(_installRegPath, "ProductName");
        if (string.IsNullOrEmpty(registryKeyValue))
        {
            throw new ArgumentException(_installRegPath);
        }
        return registryKeyValue;
    }
    #region Implementation of IApplicationInformation
    public override string CadPlatform => string.Empty;
    #endregion
}
