/*
 * Handles catalog executive devices as standalone actuators. Every such device gets the same
 * Actuator letter code whatever its installation, its sign type is 7140 plus its executive device
 * type value, and visitors receive it through their Actuator method.
 */
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

public sealed class StandaloneActuatorKind: StandaloneDeviceKind<DbOpsExecutiveDevice> {
  public static StandaloneActuatorKind Instance { get; } = new();

  protected override string CodeOf(DbOpsExecutiveDevice x, AsuDeviceInstallation __, AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(codes);
    return codes.Actuator;
  }

  protected override int SignOf(DbOpsExecutiveDevice device) {
    Guard.ThrowIf.Argument.IsNull(device);
    return DeviceSigns.SignType(device.ExecDevType);
  }

  protected override T Visit<T>(DbOpsExecutiveDevice device, IStandaloneDeviceVisitor<T> visitor) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return visitor.Actuator(device);
  }
}
