using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// The catalog's names for where a device is installed.
/// </summary>
public static partial class InstallationNames
    {
    /// <summary>
    /// The catalog name of each installation.
    /// </summary>
    private static readonly ConstantDictionary<AsuDeviceInstallation, string> Names = ConstantDictionary.Create<AsuDeviceInstallation, string>((AsuDeviceInstallation.None, "field"), (AsuDeviceInstallation.Locally, "cabinet"), (AsuDeviceInstallation.Sensing, "sensing"));

    /// <summary>
    /// The installation under its catalog name; a blank name reads as no answer.
    /// </summary>
    public static AsuDeviceInstallation? ParseOrNull(string? name) => string.IsNullOrWhiteSpace(name) ? null : Parse(name);
    }
