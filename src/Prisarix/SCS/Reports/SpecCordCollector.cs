/*
 * Collects cords as extra specification objects. It walks the given specification objects and
 * keeps ports that have a master and a positive CabelLength and that pass the marker filter once
 * their master's markers are applied. For each cord the ports reference, it adds up
 * SafeCabelLength divided by 1000 and rounded, times the record's CabelCount. One new ScsCord per
 * distinct DbId carries the sum in SpecCount. The returned set holds these cords, added in
 * ascending DbId order.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;

using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.Utils;

namespace Prisarix.SCS.Reports
{
  public sealed class SpecCordCollector : IExtraObjectCollector
  {
    #region IExtraObjectCollector members
    public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net,
      HashSet<IDbSpecificationObject> specObjs, HashSet<IDbSpecificationObject> rootSpecObjects, IMarkersFiltersInfo specFiltersInfo)
    {
      return CollectCords(net, specObjs, specFiltersInfo);
    }
    #endregion

    #region Private methods
    private static HashSet<IDbSpecificationObject> CollectCords(IAcadNet net, IEnumerable<IDbSpecificationObject> specObjs, IMarkersFiltersInfo specFiltersInfo)
    {
      var dirSpecCords = new HashSet<IDbSpecificationObject>();
      // Keyed by DbId so that every record pointing at the same cord accumulates into one object.
      var tempSpecCords = new SortedDictionary<int, ScsCord>();
      foreach (var specObj in specObjs)
      {
        var port = specObj as IScsPort;
        if (port == null)
        {
          continue;
        }
        var master = ((IAcadMasterSlaveObject)port).Master;
        // Ports with zero or negative CabelLength, or with no master, are skipped before any
        // markers are copied or filtered.
        if (port.CabelLength <= 0 || master == null)
        {
          continue;
        }
        ((IMarkableObject)port).CopyMarkersFromObjectIfEmpty((IMarkableObject)master);
        
        // The filter sees the port after the preceding call has copied the master's markers onto
        // it.
        if (!specFiltersInfo.ShowObject((IMarkableObject)port))
          continue;
        
        foreach (var cabelRecord in port.UsingCords)
        {
          var cord = cabelRecord.UsingCord as ScsCord;
          // Records whose cord is not an ScsCord, or whose cord is not a valid database reference,
          // add nothing.
          if (cord == null || !cord.IsValidDbRef())
          {
            continue;
          }
          ScsCord extraCord;
          if (tempSpecCords.ContainsKey(cord.DbId))
          {
            extraCord = tempSpecCords[cord.DbId];
          }
          else
          {
            // A fresh cord on the given net that shares only the DbId of the source cord.
            // SpecCount starts at 0, and its markers come from the filter info, not from the
            // source cord.
            extraCord = new ScsCord(net) { DbId = cord.DbId, SpecCount = 0 };
            specFiltersInfo.SetMarkersToObject((IMarkableObject)extraCord);
            tempSpecCords.Add(cord.DbId, extraCord);
          }
          // Example: a SafeCabelLength of 2600 gives 2.6, rounded to 3, and a CabelCount of 2 adds
          // 6. Math.Round rounds halves to even, so 2500 gives 2 and 500 gives 0.
          extraCord.SpecCount += System.Math.Round(port.SafeCabelLength / 1000) * cabelRecord.CabelCount;
        }
      }
      // Returns an empty set when no port contributed a cord.
      foreach (var extraCord in tempSpecCords.Values)
      {
        dirSpecCords.Add(
          (IDbSpecificationObject)extraCord);
      }
      return dirSpecCords;
    }
    #endregion
  }
}
