namespace Prisarix.Platform.UI.AboutApplicationWindow;

using System;
using System.IO;
using Licensing;
using Prisarix.Platform.Localization;
using Prisarix.Common.Guard;
using Prisarix.Studio.Utils;

public sealed class AboutApplicationWindowViewModel
{
  private readonly IApplicationInformation _applicationInformation;

  private readonly LicenseStatusResult _licenseStatus;

  public AboutApplicationWindowViewModel(
    IApplicationInformation applicationInformation,
    LicenseStatusResult licenseStatus,
    ICopyrightService copyrightService)
  {
    // All three checks run before any field is assigned or any file is read.
    Guard.ThrowIf.Argument.IsNull(copyrightService, nameof(copyrightService));
    Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
    Guard.ThrowIf.Argument.IsNull(licenseStatus, nameof(licenseStatus));

    _applicationInformation = applicationInformation;

    _licenseStatus = licenseStatus;

    Copyright = copyrightService.GetCopyright();

    var appPath = Path.GetDirectoryName(typeof(IApplicationInformation).Assembly.Location);

    var appSettingsFile = OS.PathCombiner.Combine(appPath, "settings.data");

    var appSettings = new AboutApplicationSettingData(appSettingsFile);

    // Each empty or missing setting leaves the property at its initializer value: the built-in
    // site and support addresses, and an empty MajorVersion.
    if (!string.IsNullOrEmpty(appSettings.Url))
    {
      Site = appSettings.Url;
    }

    if (!string.IsNullOrEmpty(appSettings.SupportUrl))
    {
      SupportUrl = appSettings.SupportUrl;
    }

    if (!string.IsNullOrEmpty(appSettings.MajorVersion))
    {
      MajorVersion = appSettings.MajorVersion;
    }

    // Developer is the only value whose fallback is computed at run time: a localized default text
    // when Company is empty.
    if (!string.IsNullOrEmpty(appSettings.Company))
    {
      Developer = appSettings.Company;
    }
    else
    {
      Developer = PlatformLocalizationDictionary.Разработчик.GetLocalizedString();
    }
  }

  public string Site { get; } = "https://www.vendor.example/";

  public string SupportUrl { get; } = "https://support.vendor.example/support/";

  public string MajorVersion { get; } = string.Empty;

  /// <summary>
  /// With an application name "X" and MajorVersion "2" this yields "X 2"; when MajorVersion stays
  /// empty it yields "X " with the space still there.
  /// </summary>
  public string ApplicationName => _applicationInformation.ApplicationName + " " + MajorVersion;

  public string Version => _applicationInformation.ProductVersion;

  public string Copyright { get; }

  public string Developer { get; }

  /// <summary>
  /// Only LicenseStatus.Success gives the registered text; every other status gives the
  /// not-registered text.
  /// </summary>
  public string LicenseStatus =>
    _licenseStatus.Status == Prisarix.Platform.Licensing.LicenseStatus.Success
      ? PlatformLocalizationDictionary.Зарегистрирована.GetLocalizedString()
      : PlatformLocalizationDictionary.НеЗарегистрирована.GetLocalizedString();

  public string LicenseInformation => _licenseStatus.Message;
}
