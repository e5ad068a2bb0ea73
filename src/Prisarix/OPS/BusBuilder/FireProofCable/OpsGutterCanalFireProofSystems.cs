/*
 * Fire-proof rules for a gutter mount system, where each gutter carries its own fire-proof cable
 * system. A grooming space is matched to a gutter by label, and a cord is matched to the first
 * gutter whose system accepts it.
 */
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.SCS;

namespace Prisarix.OPS.BusBuilder.FireProofCable
{
  public sealed class OpsGutterCanalFireProofSystems : OpsCanalFireProofSystems
  {
    private readonly DbGcMountSystem _canalMountSystem;
    public OpsGutterCanalFireProofSystems(DbGcMountSystem canalMountSystem, bool isFireProofMode) : base(isFireProofMode)
    {
      Guard.ThrowIf.Argument.IsNull(canalMountSystem, nameof(canalMountSystem));
      _canalMountSystem = canalMountSystem;
      // The mode is copied once here, while GetCanalFireProofCableSystem rereads it from the mount
      // system on every call.
      FireProofCableMode = _canalMountSystem.FireProofCableMode;
    }
    
    public override FireProofCableSystem GetFireProofCableSystem(GroomingSpaceItem space)
    {
      // If no gutter has that label, or the gutter has no system, the result is null.
      var gutter = _canalMountSystem.Gutters.FirstOrDefault(gutter => gutter.Label == space.SpaceLabel);
      return gutter?.FireProofCableSystemProp;
    }
    

    protected override FireProofCableSystem GetCanalFireProofCableSystem(ScsCord cord)
    {
      if (_canalMountSystem.FireProofCableMode == FireProofCableMode.No)
        return null;
      
      foreach (var gutter in _canalMountSystem.Gutters)
      {
        var cableSystem = gutter.FireProofCableSystemProp;

        if (cableSystem is null)
          continue;
        
        if (cableSystem.IsCompatible(cord.Db))
          return cableSystem;
      }

      return null;
    }

    protected override FireProofCableMode FireProofCableMode { get; }
  }
}
