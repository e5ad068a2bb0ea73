/*
 * Builds numeric sign types by adding a kind's enum value to a fixed base for its category. For
 * example, a sensor kind with value 3 gives 7100 + 3 = 7103.
 */
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

public static class DeviceSigns {
  public const int Sensor = 7100;

  public const int Switching = 7120;

  public const int Actuator = 7140;

  public const int Cabinet = 7160;

  public static int SignType(this AsuSensorKind kind) => Sensor + (int)kind;

  public static int SignType(this AsuSwitchingKind kind) => Switching + (int)kind;

  public static int SignType(this OpsExecutiveDeviceTypeEnum kind) => Actuator + (int)kind;
}
