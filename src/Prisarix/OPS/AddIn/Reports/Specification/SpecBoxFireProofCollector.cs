/*
 * Moves IOpsStarBox objects out of a flat specification set and into the fire-proof system entry
 * of the canal they are mounted on. This only happens when the result container also supports
 * fire-proof canals; otherwise the set is left as it is. For each box, the fire-proof system and
 * canal are resolved from the box's mount system, and the container is asked for the matching
 * fire-proof data object. When that object exists, the box is removed from the root set and added
 * as its child.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.Markers;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification;

public sealed class SpecBoxFireProofCollector
{
    private readonly ISpecCanalCollectorContainer _resultContainer;

    public SpecBoxFireProofCollector(ISpecCanalCollectorContainer resultContainer)
    {
        Guard.ThrowIf.Argument.IsNull(resultContainer);

        _resultContainer = resultContainer;
    }

    public void CollectObjects(IAcadNet net, HashSet<CAE.Model.BoM.IDbSpecificationObject> rootSpecList,
         IMarkersFiltersInfo specFiltersInfo)
    {
        Guard.ThrowIf.Argument.IsNull(specFiltersInfo);
        Guard.ThrowIf.Argument.IsNull(rootSpecList);
        Guard.ThrowIf.Argument.IsNull(net);

        // A plain container cannot hold fire-proof entries, so in that case every box stays in the
        // root list as an ordinary item.
        if (_resultContainer is not ISpecFireProofCanalCollectorContainer fireProofCanalContainer)
        {
            return;
        }

        // GetBoxes copies the matches into a separate list first. This matters because ProcessBox
        // removes items from rootSpecList, and changing a HashSet while enumerating it would
        // throw.
        foreach (var box in GetBoxes(rootSpecList))
        {
            ProcessBox(rootSpecList, box, fireProofCanalContainer);
        }
    }

    private IReadOnlyList<IOpsStarBox> GetBoxes(HashSet<CAE.Model.BoM.IDbSpecificationObject> rootSpecList)
    {
        return rootSpecList.OfType<IOpsStarBox>().ToList();
    }

    private void ProcessBox(ICollection<CAE.Model.BoM.IDbSpecificationObject> rootSpecList, IOpsStarBox box,
         ISpecFireProofCanalCollectorContainer fireProofCanalContainer)
    {
        var boxMountSystem = box.MountSystem;

        if (boxMountSystem is null)
        {
            return;
        }

        if (boxMountSystem.FireProofCableMode == ObjectLib.WireCommon.Db.DbWires.FireProofLines.FireProofCableMode.None)
        {
            return;
        }

        var fireProofSystem = GetFireProofSystem(boxMountSystem, fireProofCanalContainer);

        if (fireProofSystem is null)
        {
            return;
        }

        // Removing the box before adding it means it is listed only under the fire-proof system,
        // not in both places.
        rootSpecList.Remove(box);
        fireProofSystem.AddChildObjects(new[] { box });
    }

    private ObjectLib.WireCommon.Canals.CableCanal.FireProofSystemSpecificationDataObject? GetFireProofSystem(
         ObjectLib.WireCommon.Db.DbWireCanals.DbCanalMountSystem boxMountSystem,
         ISpecFireProofCanalCollectorContainer fireProofCanalContainer)
    {
        ObjectLib.WireCommon.Db.DbWires.FireProofLines.FireProofCableSystem? fireProofSystem = null;
        ObjectLib.WireCommon.Db.DbWireCanals.DbScsCanal? dbCanal = null;

        // The mount system kinds are checked in turn. Cable and tube canal systems carry their
        // fire-proof system directly, while a tray system takes it from the first gutter that has
        // one.
        if (boxMountSystem is ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem.DbCcMountSystem ccSystem)
        {
            fireProofSystem = ccSystem.FireProofCableSystem;
            dbCanal = ccSystem.CableCanal;
        }

        if (boxMountSystem is ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem.DbTbMountSystem tbSystem)
        {
            fireProofSystem = tbSystem.FireProofCableSystem;
            dbCanal = tbSystem.TubeCanal;
        }

        if (boxMountSystem is ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem.DbGcMountSystem gcSystem)
        {
            var firstFireGutter = gcSystem.Gutters.FirstOrDefault(gutter => gutter.FireProofCableSystemProp is not null);

            if (firstFireGutter is not null)
            {
                fireProofSystem = firstFireGutter.FireProofCableSystemProp;
                dbCanal = firstFireGutter.Gutter;
            }
        }

        if (fireProofSystem is null || dbCanal is null)
        {
            return null;
        }

        // A null result here makes ProcessBox leave the box in the root set.
        return fireProofCanalContainer.GetFireProofDataObject(fireProofSystem, dbCanal);
    }
}
