/*
 * Factory and cache that maps each canal mount system to its fire-proof rules object. The gutter,
 * cable-canal or tube implementation is chosen from the runtime type. Entries are keyed by the
 * mount system object and live as long as the container, so each canal's per-cord compatibility
 * cache is reused across repeated trace queries.
 */
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;

namespace Prisarix.OPS.BusBuilder.FireProofCable
{
  public sealed class OpsFireProofSystemContainer
  {
    private readonly Dictionary<DbCanalMountSystem, IOpsCanalFireProofSystems> _canalFireProofSystemMap = new Dictionary<DbCanalMountSystem, IOpsCanalFireProofSystems>();
    private readonly bool _isFireProofMode;
    
    public OpsFireProofSystemContainer(bool isFireProofMode)
    {
      _isFireProofMode = isFireProofMode;
    }
    public IOpsCanalFireProofSystems GetOrAdd(DbCanalMountSystem dbCanal)
    {
      Guard.ThrowIf.Argument.IsNull(dbCanal, nameof(dbCanal));
      
      // A rules object is created only on the first request for a given mount system, and later
      // calls return that same object.
      var canalFireProofSystems = _canalFireProofSystemMap.GetOrAdd(dbCanal, () => CreateOpsCanalFireProofSystems(dbCanal));
      Guard.ThrowIf.Variable.IsNull(canalFireProofSystems, nameof(canalFireProofSystems));
      
      return canalFireProofSystems;
    }

    private IOpsCanalFireProofSystems CreateOpsCanalFireProofSystems(DbCanalMountSystem dbCanal)
    {
      IOpsCanalFireProofSystems fireProofSystems = null;
      
      if (dbCanal is DbGcMountSystem gutterDbCanal)
      {
        fireProofSystems = new OpsGutterCanalFireProofSystems(gutterDbCanal, _isFireProofMode);
      }

      if (dbCanal is DbCcMountSystem cableCanal)
      { 
        fireProofSystems = new OpsCableCanalFireProofSystems(cableCanal, _isFireProofMode);
      }
      
      if (dbCanal is DbTbMountSystem tubeCanal)
      {
        fireProofSystems = new OpsTubeCanalFireProofSystems(tubeCanal, _isFireProofMode);
      }
      // A mount system of any other type leaves the result null and is stopped by this guard.
      Guard.ThrowIf.Variable.IsNull(fireProofSystems, nameof(fireProofSystems));
      
      return fireProofSystems;
    }
  }
}
