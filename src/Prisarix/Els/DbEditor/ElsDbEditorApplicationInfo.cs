/*
 * Describes the database editor application to the platform. The constructor passes a fixed key,
 * the install registry path from RunnerInfo and the registry data provider to the base class. It
 * then sets the application type, the name built from "Els" and the company. Version strings are
 * overridable properties with defaults, and Version simply mirrors the base ShortVersion. The
 * contact fields are empty strings.
 */
namespace Prisarix.Els.DbEditor;

using System;
using Prisarix.Platform.Application;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Platform.IO;
using System.IO;
using System.Windows.Forms;
using Prisarix.Platform.Platform;

/// <summary>
/// Информация о приложении редактора БД.
/// </summary>
[ComponentAttribute]
public sealed class ElsDbEditorApplicationInfo : ApplicationInformationDbEditorBase, IAppInfo
{
    public ElsDbEditorApplicationInfo(IRegistryDataProvider registryDataProvider) : base("WelterenEl", RunnerInfo.PsScsInstallRegPath, registryDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(registryDataProvider, nameof(registryDataProvider));
        // ApplicationType is a get-only override, so it can be assigned only here in the
        // constructor.
        ApplicationType = ApplicationTypeEnum.DB;
        ApplicationName = GetApplicationName("Els");
        Company = "Prisarix";
        // The relative path is resolved against the current working directory. When the file
        // exists, four modal message boxes appear one after another, and construction waits until
        // each one is closed.
        if (File.Exists("show.info"))
        {
            MessageBox.Show("RegPath = " + RunnerInfo.PsScsInstallRegPath);
            MessageBox.Show("ApplicationName = " + this.ApplicationName);
            MessageBox.Show("ProductVer = " + this.ProductVersion);
            MessageBox.Show("ShortVer = " + this.ShortVersion);
        }
    }

    #region IAppInfo

    /// <inheritdoc />
    public override ApplicationTypeEnum ApplicationType { get; }

    #endregion IAppInfo

    #region Overrides of ApplicationInformationBase

    /// <inheritdoc />
    public override string ApplicationName { get; set; }
    /// <inheritdoc />
    public override string ProductVersion { get; set; } = "0.0000";
    /// <inheritdoc />
    public override string EnablerFileName { get; set; } = string.Empty;

    #endregion Overrides of ApplicationInformationBase

    #region IAppInfo
    /// <inheritdoc />
    public string Company { get; }
    /// <inheritdoc />
    public string Version => ShortVersion;
    /// <inheritdoc />
    public string Description { get; } = string.Empty;
    /// <inheritdoc />
    public string SupportEmail { get; } = string.Empty;
    /// <inheritdoc />
    public string SupportInet { get; } = string.Empty;
    #endregion IAppInfo
}
