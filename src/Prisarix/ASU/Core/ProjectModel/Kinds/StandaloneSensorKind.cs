/*
 * Handles catalog sensors. The letter code and the sign type both come from the sensor's kind, and
 * visitors receive the device through their Sensor method.
 */
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

public sealed class StandaloneSensorKind: StandaloneDeviceKind<DbAsuSensor> {
  public static StandaloneSensorKind Instance { get; } = new();

  protected override string CodeOf(DbAsuSensor device, AsuDeviceInstallation installation, AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(codes);
    var x = device.SensorKind.LetterCodeIn(codes);
    // Inline installation appends the sensing-element code to the kind's code: with a kind code A
    // and a sensing-element code B the result is AB. Any other installation keeps just A.
    return installation switch {
      AsuDeviceInstallation.Inline => x + codes.SensingElement,
      _ => x,
    };
  }

  protected override int SignOf(DbAsuSensor device) {
    Guard.ThrowIf.Argument.IsNull(device);
    return DeviceSigns.SignType(device.SensorKind);
  }

  protected override T Visit<T>(DbAsuSensor device, IStandaloneDeviceVisitor<T> visitor) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return visitor.Sensor(device);
  }
}
