/*
 * Caches one fire-proof specification data object per database canal for a single fire-proof cable
 * system. GetOrAdd returns the cached object for a canal or builds one through a factory. The
 * plain getter only reads, giving null for a canal with no entry, and GetFireProofDataObjects
 * exposes every cached entry, empty or not.
 */
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.CableCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal
{
  public sealed class OpsFireProofSystemRecord
  {
    private readonly FireProofCableSystem _fireProofCableSystem;
    /// <summary>
    /// Keyed by DbScsCanal, so the key type's equality decides whether two canals share one entry.
    /// </summary>
    private readonly Dictionary<DbScsCanal, FireProofSystemSpecificationDataObject> _fireProofSystemSpecificationDataObjects = new();

    public OpsFireProofSystemRecord(FireProofCableSystem fireProofCableSystem)
    {
      Guard.ThrowIf.Argument.IsNull(fireProofCableSystem);
      _fireProofCableSystem = fireProofCableSystem;
    }

    public FireProofSystemSpecificationDataObject? GetFireProofSystemSpecificationDataObject(DbScsCanal dbCanal)
    {
      Guard.ThrowIf.Argument.IsNull(dbCanal);
      _ = _fireProofSystemSpecificationDataObjects.TryGetValue(dbCanal, out FireProofSystemSpecificationDataObject? record);
      return record;
    }
    public FireProofSystemSpecificationDataObject GetOrAddFireProofSystemSpecificationDataObject(DbScsCanal dbCanal, double roundPrecision)
    {
      Guard.ThrowIf.Argument.IsNull(dbCanal);
      FireProofSystemSpecificationDataObject fireProofSystemSpecificationDataObject =
        _fireProofSystemSpecificationDataObjects.GetOrAdd(
          dbCanal,
          () => new(_fireProofCableSystem, dbCanal, roundPrecision));
      Guard.ThrowIf.Variable.IsNull(fireProofSystemSpecificationDataObject);
      return fireProofSystemSpecificationDataObject;
    }

    public IEnumerable<FireProofSystemSpecificationDataObject> GetFireProofDataObjects()
      => _fireProofSystemSpecificationDataObjects.Values;
  }
}
