/*
 * Typed base that narrows the untyped device-kind operations to one catalog class. Each sealed
 * override checks whether the object is a TCatalog, then either forwards it to the typed abstract
 * member or returns null. Returning null lets the static dispatcher in StandaloneDeviceKind move
 * on to the next kind.
 */
using System;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

public abstract class StandaloneDeviceKind<TCatalog>: StandaloneDeviceKind where TCatalog: class, IDbObject {
  /// <summary>
  /// Takes checks devices against this type, and Tables lists it.
  /// </summary>
  protected override Type CatalogTable => typeof(TCatalog);

  protected sealed override string? LetterCodeOf(IDbObject device,
                                                 AsuDeviceInstallation installation,
                                                 AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(codes);
    return device is TCatalog dev ? CodeOf(dev, installation, codes) : null;
  }

  protected abstract string CodeOf(TCatalog device, AsuDeviceInstallation installation, AsuLetterCodes codes);

  protected sealed override T? AcceptOwn<T>(IDbObject device, IStandaloneDeviceVisitor<T> visitor) where T: class {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return device is TCatalog dev ? Visit(dev, visitor) : null;
  }
  protected abstract T Visit<T>(TCatalog device, IStandaloneDeviceVisitor<T> visitor) where T: class;

  protected sealed override int? SignTypeOf(IDbObject device) {
    Guard.ThrowIf.Argument.IsNull(device);
    // A foreign device yields null rather than zero, so a sign type of zero still counts as a
    // match in SignType.
    return device is TCatalog x ? SignOf(x) : null;
  }

  protected abstract int SignOf(TCatalog device);
}
