/*
 * Maps each switching kind to its letter code, read from a supplied set of letter codes;
 * StandaloneSwitchingKind uses it to mark switching devices.
 */
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

public static class AsuSwitchingKindExtensions {
  /// <summary>
  /// Буквенный код переключателя.
  /// </summary>
  /// <param name="kind">Вид переключения.</param>
  /// <param name="codes">Буквенные коды.</param>
  public static string LetterCodeIn(this AsuSwitchingKind kind, AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(codes);
    // ImpulseRelay takes the TimeRelay code. Any kind without its own arm here falls back to
    // OtherSwitching, including values added to the enum later.
    return kind switch {
      AsuSwitchingKind.IntermediateRelay => codes.IntermediateRelay,
      AsuSwitchingKind.ImpulseRelay => codes.TimeRelay,
      AsuSwitchingKind.Contactor => codes.Contactor,
      AsuSwitchingKind.PressureSwitch => codes.PressureSwitch,
      AsuSwitchingKind.DifferentialPressureSwitch => codes.DifferentialPressureSwitch,
      AsuSwitchingKind.LevelSwitch => codes.LevelSwitch,
      AsuSwitchingKind.TemperatureSwitch => codes.TemperatureSwitch,
      AsuSwitchingKind.FlowSwitch => codes.FlowSwitch,

      _ => codes.OtherSwitching,
    };
  }
}
