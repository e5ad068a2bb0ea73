namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// Reading an <see cref="AsuDeviceInstallation"/>.
/// </summary>
public static class AsuDeviceInstallationExtensions
{
    /// <summary>
    /// Whether the device stands on site, in the field, rather than in a cabinet or elsewhere.
    /// </summary>
    public static bool IsOnSite(this AsuDeviceInstallation installation) =>
        installation is AsuDeviceInstallation.None or AsuDeviceInstallation.OnSite;
}
