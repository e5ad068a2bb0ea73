namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// A part that goes with a field device.
/// </summary>
public enum FieldDevicePartKind
{
    /// <summary>The part embedded into the pipe or the duct the device stands on.</summary>
    Embedded = 0,
    /// <summary>The mounting kit of the device.</summary>
    Mounting = 1,
}
