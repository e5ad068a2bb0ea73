namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// Where a device of the project is installed; the value is stored with the device's row.
/// </summary>
public enum AsuDeviceInstallation
{
    /// <summary>Not given: the device stands in the field.</summary>
    None = 0,
    /// <summary>On site, in the field.</summary>
    OnSite = 1,
    /// <summary>Mounted inside a cabinet.</summary>
    MountedInCabinet = 2,
    /// <summary>In a cabinet.</summary>
    InCabinet = 3,
    /// <summary>In the cabinet the device is put into.</summary>
    Cabinet = 4,
    /// <summary>Locally, at a local cabinet.</summary>
    Locally = 5,
    /// <summary>As a sensing element.</summary>
    Sensing = 6,
    /// <summary>Inline, in a pipe or a duct.</summary>
    Inline = 7,
    /// <summary>Kept in stock.</summary>
    Stock = 8,
    /// <summary>As the program chooses.</summary>
    Program = 9,
    /// <summary>On a massive base.</summary>
    MASSIVE = 10,
}
