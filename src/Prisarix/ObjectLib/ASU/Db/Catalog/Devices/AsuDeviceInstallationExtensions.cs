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

    /// <summary>
    /// The part a device of this installation takes: a device inline in a pipe or a duct, or a
    /// sensing element, goes in through an embedded part; any other is held by a mounting kit.
    /// </summary>
    public static FieldDevicePartKind PartKind(this AsuDeviceInstallation installation) =>
        installation is AsuDeviceInstallation.Inline or AsuDeviceInstallation.Sensing
            ? FieldDevicePartKind.Embedded
            : FieldDevicePartKind.Mounting;
}
