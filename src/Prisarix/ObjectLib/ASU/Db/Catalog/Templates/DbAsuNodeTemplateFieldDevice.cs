using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// A field device of a node template: a sensor, a switching device, an actuator... with where it is installed and
/// the parts it goes with.
/// </summary>
public class DbAsuNodeTemplateFieldDevice : DbAsuNodeTemplateUnit, IInstalledFieldDevice
{
    /// <summary>Where the device is installed.</summary>
    public virtual AsuDeviceInstallation Installation { get; set; }

    /// <summary>The part embedded into the pipe or the duct, or null.</summary>
    public IDbObject? EmbeddedPart { get; set; }

    /// <summary>The mounting kit, or null.</summary>
    public IDbObject? MountingPart { get; set; }

    /// <summary>
    /// The part of the kind <paramref name="kind"/> the device goes with, or null.
    /// </summary>
    public IDbObject? PartOf(FieldDevicePartKind kind) => kind switch
    {
        FieldDevicePartKind.Embedded => EmbeddedPart,
        FieldDevicePartKind.Mounting => MountingPart,
        _ => null,
    };

    /// <inheritdoc />
    public override string InstanceTag => Installation switch
    {
        AsuDeviceInstallation.Sensing => "sensing",
        AsuDeviceInstallation.MountedInCabinet or AsuDeviceInstallation.InCabinet or AsuDeviceInstallation.Cabinet => "cabinet",
        _ => "field",
    };
}
