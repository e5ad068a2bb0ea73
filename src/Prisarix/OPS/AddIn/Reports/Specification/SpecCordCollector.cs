/*
 * Asks the cord service for cords calculated from the collected objects, writes each cord's
 * quantity into its SpecCount, applies the spec markers and returns only those cords as a new set.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.SCS;
using Prisarix.CAE;

namespace Prisarix.OPS.AddIn.Reports.Specification;

/// <summary>
/// Adds cords calculated from the collected objects, each carrying its computed count and the spec
/// markers.
/// </summary>
public sealed class SpecCordCollector : IExtraObjectCollector
{
    private readonly IOpsCordCalcService _opsCordCalcService;
    /// <summary>
    /// Passed unchanged to GetCords as its fire-proof cable exclusion flag.
    /// </summary>
    private readonly bool _excludeFireProofCables;

    public SpecCordCollector(IOpsCordCalcService opsCordCalcService, bool excludeFireProofCables)
    {
        Guard.ThrowIf.Argument.IsNull(opsCordCalcService);

        _opsCordCalcService = opsCordCalcService;
        _excludeFireProofCables = excludeFireProofCables;
    }

    /// <summary>
    /// The net and rootSpecObjects are not used; only objList and specFiltersInfo reach the
    /// service.
    /// </summary>
    HashSet<IDbSpecificationObject> IExtraObjectCollector.CollectObjects(IAcadNet? net,
         HashSet<IDbSpecificationObject> objList, HashSet<IDbSpecificationObject> rootSpecObjects,
         IMarkersFiltersInfo specFiltersInfo)
    {
        HashSet<IDbSpecificationObject> result = new HashSet<IDbSpecificationObject>();

        // Each returned pair maps a cord object (Key) to its calculated count (Value).
        foreach (var specCord in _opsCordCalcService.GetCords(objList.ToList(), specFiltersInfo, _excludeFireProofCables))
        {
            // SpecCount is overwritten with the calculated quantity for the cord.
            specCord.Key.SpecCount = specCord.Value;
            specFiltersInfo.SetMarkersToObject(specCord.Key);
            // If the same cord object comes back twice, the set keeps one entry, whose SpecCount
            // holds the last value.
            result.Add(specCord.Key);
        }

        return result;
    }
}
