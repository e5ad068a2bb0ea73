namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// A field device that is installed somewhere: in the field, in a cabinet, as a sensing element...
/// </summary>
public interface IInstalledFieldDevice
{
    /// <summary>Where the device is installed.</summary>
    AsuDeviceInstallation Installation { get; set; }
}
