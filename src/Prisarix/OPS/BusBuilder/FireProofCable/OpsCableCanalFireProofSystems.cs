/*
 * Fire-proof rules for a cable canal mount system that carries a single fire-proof cable system
 * for the whole canal. The space argument is ignored, and in mode No no system is reported.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.SCS;

namespace Prisarix.OPS.BusBuilder.FireProofCable
{
  public sealed class OpsCableCanalFireProofSystems : OpsCanalFireProofSystems
  {
    private readonly DbCcMountSystem _canalMountSystem;

    public OpsCableCanalFireProofSystems(DbCcMountSystem canalMountSystem, bool isFireProofMode) : base(isFireProofMode)
    {
      Guard.ThrowIf.Argument.IsNull(canalMountSystem, nameof(canalMountSystem));
      _canalMountSystem = canalMountSystem;
    }


    public override FireProofCableSystem GetFireProofCableSystem(GroomingSpaceItem space)
    {
      if (_canalMountSystem.FireProofCableMode == FireProofCableMode.No)
        return null;
      
      return _canalMountSystem.FireProofCableSystem;
    }

    protected override FireProofCableSystem GetCanalFireProofCableSystem(ScsCord cord)
    {
      if (_canalMountSystem.FireProofCableMode == FireProofCableMode.No)
        return null;
      
      var cableSystem = _canalMountSystem.FireProofCableSystem;

      if (cableSystem is null)
        return null;
      
      // A cord matches only if that single system accepts its database object. A null result fails
      // the base class's Special check and passes its No check.
      return cableSystem.IsCompatible(cord.Db) ? _canalMountSystem.FireProofCableSystem : null;
    }

    /// <summary>
    /// Read live from the mount system on each use.
    /// </summary>
    protected override FireProofCableMode FireProofCableMode => _canalMountSystem.FireProofCableMode;
  }
}
