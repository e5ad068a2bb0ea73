/*
 * Base for per-canal fire-proof rules. Subclasses supply the canal's mode and the fire-proof cable
 * system matching a cord, and this class turns them into a yes/no compatibility answer. Answers
 * are cached per cord DbId for the lifetime of the instance.
 */
using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.SCS;

namespace Prisarix.OPS.BusBuilder.FireProofCable
{
  public abstract class OpsCanalFireProofSystems : IOpsCanalFireProofSystems
  {
    private readonly Dictionary<int, bool> _cachedCableMap = new Dictionary<int, bool>();
    private readonly Dictionary<int, FireProofCableSystem> _wireCableSystem = new Dictionary<int, FireProofCableSystem>();
    private readonly bool _isFireProofMode;

    protected OpsCanalFireProofSystems(bool isFireProofMode)
    {
      _isFireProofMode = isFireProofMode;
    }
    
    public bool IsCableCompatible(ScsCord cord)
    {
      Guard.ThrowIf.Argument.IsNull(cord, nameof(cord));
      
      // Cords sharing a DbId share one cached answer, so a later change to the canal's mode or
      // systems does not alter an answer already stored.
      return _cachedCableMap.GetOrAdd(cord.DbId, () => GetCableCompatible(cord));
    }
    
    public abstract FireProofCableSystem GetFireProofCableSystem(GroomingSpaceItem space);

    private bool GetCableCompatible(ScsCord cord)
    {
      switch (FireProofCableMode)
      {
        case FireProofCableMode.No:
          // The subclasses in this namespace return null in mode No, so this reduces to requiring
          // that fire-proof mode is off.
          return GetCanalFireProofCableSystem(cord) == null && !_isFireProofMode;
        
        case FireProofCableMode.Special:
          return GetCanalFireProofCableSystem(cord) != null && _isFireProofMode;
        
        case FireProofCableMode.Common:
          return true;
        
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    protected abstract FireProofCableSystem GetCanalFireProofCableSystem(ScsCord cord);
    protected abstract FireProofCableMode FireProofCableMode { get; }
  }
}
