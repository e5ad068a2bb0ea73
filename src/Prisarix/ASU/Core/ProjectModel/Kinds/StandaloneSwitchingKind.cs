/*
 * Handles catalog switching devices. The letter code comes from the switching kind through
 * LetterCodeIn and ignores installation. The sign type is 7120 plus the switching kind's value, so
 * a kind with value 2 gives 7122. Visitors receive the device through their Switching method.
 */
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

public sealed class StandaloneSwitchingKind: StandaloneDeviceKind<DbAsuSwitchingDevice> {
  public static StandaloneSwitchingKind Instance { get; } = new();

  protected override string CodeOf(DbAsuSwitchingDevice device, AsuDeviceInstallation x, AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(codes);
    return device.SwitchingKind.LetterCodeIn(codes);
  }

  protected override int SignOf(DbAsuSwitchingDevice device) {
    Guard.ThrowIf.Argument.IsNull(device);
    return DeviceSigns.SignType(device.SwitchingKind);
  }

  protected override T Visit<T>(DbAsuSwitchingDevice device, IStandaloneDeviceVisitor<T> visitor) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return visitor.Switching(device);
  }
}
