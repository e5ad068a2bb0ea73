/*
 * Groups fire-proof specification data objects in two levels: by fire-proof cable system, then by
 * database canal inside an OpsFireProofSystemRecord. Every entry created through one instance gets
 * the rounding precision given to its constructor. Lookups that do not create return null when
 * either level is missing, and only entries whose IsEmpty is false are listed.
 */
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.CableCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal
{
  public sealed class OpsFireProofSystemRecords
  {
    private readonly double _roundPrecision;
    private readonly Dictionary<FireProofCableSystem, OpsFireProofSystemRecord> _records = new();

    public OpsFireProofSystemRecords(double roundPrecision)
    {
      _roundPrecision = roundPrecision;
    }

    public FireProofSystemSpecificationDataObject? GetFireProofSystemSpecificationDataObject(
      FireProofCableSystem fireProofCableSystem,
      DbScsCanal dbCanal)
    {
      Guard.ThrowIf.Argument.IsNull(dbCanal);
      Guard.ThrowIf.Argument.IsNull(fireProofCableSystem);
      _ = _records.TryGetValue(fireProofCableSystem, out OpsFireProofSystemRecord? record);
      // A missing system record gives null without looking up the canal.
      return record?.GetFireProofSystemSpecificationDataObject(dbCanal);
    }

    public FireProofSystemSpecificationDataObject GetOrAddFireProofSystemSpecificationDataObject(
      FireProofCableSystem fireProofCableSystem,
      DbScsCanal dbCanal)
    {
      Guard.ThrowIf.Argument.IsNull(dbCanal);
      Guard.ThrowIf.Argument.IsNull(fireProofCableSystem);
      OpsFireProofSystemRecord record = _records.GetOrAdd(
        fireProofCableSystem,
        () => new(fireProofCableSystem));
      Guard.ThrowIf.Variable.IsNull(record);
      // The precision stored by this instance is passed down, so records for different systems
      // build entries with the same value.
      return record.GetOrAddFireProofSystemSpecificationDataObject(dbCanal, _roundPrecision);
    }

    /// <summary>
    /// Runs lazily through yield return, so the filtering happens only as the caller enumerates.
    /// </summary>
    public IEnumerable<IDbSpecificationObject> GetFireProofDataObjects()
    {
      foreach (OpsFireProofSystemRecord recordsValue in _records.Values)
      {
        Guard.ThrowIf.Variable.IsNull(recordsValue);
        foreach (FireProofSystemSpecificationDataObject dataObject in recordsValue.GetFireProofDataObjects())
        {
          if (dataObject.IsEmpty == false)
          {
            yield return dataObject;
          }
        }
      }
    }
  }
}
