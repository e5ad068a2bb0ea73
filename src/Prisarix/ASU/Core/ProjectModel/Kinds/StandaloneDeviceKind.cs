/*
 * Dispatches operations on catalog device rows across the sensor, switching and actuator kinds.
 * Each static entry point asks every kind in a fixed order and takes the first non-null answer. A
 * device that is not an instance of any kind's catalog type therefore yields null. Subclasses only
 * report their catalog type and answer for their own devices.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

public abstract class StandaloneDeviceKind {
  /// <summary>
  /// The order here sets precedence: if a device were an instance of more than one catalog type,
  /// the earlier kind would answer.
  /// </summary>
  private static readonly ImmutableArray<StandaloneDeviceKind> Kinds = ImmutableArray.Create<StandaloneDeviceKind>(
    StandaloneSensorKind.Instance,
    StandaloneSwitchingKind.Instance,
    StandaloneActuatorKind.Instance
  );

  /// <summary>
  /// Built from Kinds during type initialization, so it has the same order and length.
  /// </summary>
  public static ImmutableArray<Type> Tables { get; } = Kinds.Select(kind => kind.CatalogTable)
                                                            .ToImmutableArray();

  protected abstract Type CatalogTable { get; }

  public static bool Takes(IDbObject device) {
    Guard.ThrowIf.Argument.IsNull(device);
    // IsInstanceOfType also accepts subclasses of a catalog type.
    return Kinds.Any(kind => kind.CatalogTable.IsInstanceOfType(device));
  }

  public static string? LetterCode(IDbObject device, AsuDeviceInstallation installation, AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(codes);
    // Select is lazy, so kinds after the first match are never asked. Installation passes through
    // unchecked, and of the three kinds only sensors read it.
    return Kinds.Select(kind => kind.LetterCodeOf(device, installation, codes))
               .FirstOrDefault(code => code is not null);
  }

  protected abstract string? LetterCodeOf(IDbObject device,
                                          AsuDeviceInstallation installation,
                                          AsuLetterCodes codes);

  public static T? Accept<T>(IDbObject device, IStandaloneDeviceVisitor<T> visitor) where T: class {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return Kinds.Select(kind => kind.AcceptOwn(device, visitor))
               .FirstOrDefault(answer => answer is not null);
  }

  protected abstract T? AcceptOwn<T>(IDbObject device, IStandaloneDeviceVisitor<T> visitor) where T: class;

  public static int? SignType(IDbObject device) {
    Guard.ThrowIf.Argument.IsNull(device);
    // FirstOrDefault over int? returns null when no kind matches, because the default of int? is
    // null.
    return Kinds.Select(kind => kind.SignTypeOf(device))
               .FirstOrDefault(type => type.HasValue);
  }

  protected abstract int? SignTypeOf(IDbObject device);
}
