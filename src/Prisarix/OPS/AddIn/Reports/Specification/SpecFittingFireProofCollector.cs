/*
 * Distributes canal fittings between ordinary and fire-proof specification entries, using one mode
 * per instance. It walks every fitting container in the set, keeps the fittings that pass the
 * marker filter, and splits each fitting's count into a fire part and a remainder. In NoFire mode
 * the remainder goes straight to the result container. In Fire mode the fire part goes under the
 * fitting's fire-proof system entry. It falls back to the ordinary container when the container
 * lacks fire-proof support or no entry is found. Running both modes over the same set accounts for
 * each fitting's full count.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.Markers;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification;

public sealed class SpecFittingFireProofCollector
{
    private readonly FittingCollectorMode _collectorMode;
    private readonly ISpecCanalCollectorContainer _resultContainer;

    public SpecFittingFireProofCollector(FittingCollectorMode collectorMode,
        ISpecCanalCollectorContainer resultContainer)
    {
        Guard.ThrowIf.Argument.IsNull(resultContainer);

        _collectorMode = collectorMode;
        _resultContainer = resultContainer;
    }

    public void CollectObjects(IAcadNet net, HashSet<CAE.Model.BoM.IDbSpecificationObject> objList,
        IMarkersFiltersInfo specFiltersInfo)
    {
        foreach (var canalFittingContainerObject in objList.OfType<IFittingContainerObject>())
        {
            foreach (var fitting in canalFittingContainerObject
                         .GetChildren<IFittingDataObject>().Where(specFiltersInfo.ShowObject))
            {
                Guard.ThrowIf.Variable.IsNull(fitting, nameof(fitting));

                var fittingFireCount = GetFittingFireCount(fitting);
                // For example, a cable fitting with FittingCount 5 and FireFittingCount 2 gives 2
                // fire fittings and 3 ordinary ones.
                var noFireFittingCount = fitting.FittingCount - fittingFireCount;
            
                if (_collectorMode is FittingCollectorMode.NoFire)
                {
                    AddNoFireFittings(specFiltersInfo, fitting, noFireFittingCount);
                }

                if (_collectorMode is FittingCollectorMode.Fire)
                {
                    AddFireFittings(specFiltersInfo, fitting, fittingFireCount);
                }
            }
        }
    }

    private void AddFireFittings(IMarkersFiltersInfo specFiltersInfo, IFittingDataObject fitting, int fittingCount)
    {
        // Zero or negative counts add nothing, as with a fitting that has no fire fittings.
        if (fittingCount <= 0)
        {
            return;
        }

        if (_resultContainer is not ISpecFireProofCanalCollectorContainer fireResultContainer)
        {
            // Without fire-proof support the fire fittings are still listed as ordinary items, so
            // they are not dropped from the specification.
            AddNoFireFittings(specFiltersInfo, fitting, fittingCount);
            return;
        }

        var fireProofSpecDataObject = GetFireProofSystemDataObject(fireResultContainer, fitting);

        if (fireProofSpecDataObject is null)
        {
            AddNoFireFittings(specFiltersInfo, fitting, fittingCount);
            return;
        }

        fireProofSpecDataObject.AddChildObjects(fitting.GetDbObjects(specFiltersInfo, fittingCount));
    }

    private ObjectLib.WireCommon.Canals.CableCanal.FireProofSystemSpecificationDataObject?
        GetFireProofSystemDataObject(ISpecFireProofCanalCollectorContainer fireResultContainer,
            IFittingDataObject fitting)
    {
        ObjectLib.WireCommon.Db.DbWires.FireProofLines.FireProofCableSystem? fireProofSystem = null;
        ObjectLib.WireCommon.Db.DbWireCanals.DbScsCanal? dbCanal = null;
        // A cable fitting gets a fire-proof system only when its mount system is a
        // DbCcMountFireProofMountSystem; otherwise the value stays null and the method returns
        // null.
        if (fitting is ScsCableFitting cableFitting)
        {
            fireProofSystem = (cableFitting.MountSystem as
                ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem.DbCcMountFireProofMountSystem)
                ?.FireProofCableSystem;
            dbCanal = cableFitting.MountSystem?.CableCanal;
        }

        if (fitting is ScsTubeFitting tubeFitting)
        {
            fireProofSystem = (tubeFitting.MountSystem as
                ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem.DbCcMountFireProofMountSystem)
                ?.FireProofCableSystem;
            dbCanal = tubeFitting.MountSystem?.TubeCanal;
        }

        if (fitting is ScsGcFitting gcFitting)
        {
            // A tray fitting's gutter is found by matching its GutterLabel. If nothing matches,
            // both values stay null.
            var gutter = gcFitting.MountSystem
                ?.Gutters.FirstOrDefault(gutter => gutter.Label == gcFitting.GutterLabel);
            fireProofSystem = gutter?.FireProofCableSystem;
            dbCanal = gutter?.Gutter;
        }

        if (fireProofSystem is null || dbCanal is null)
        {
            return null;
        }

        return fireResultContainer.GetFireProofDataObject(fireProofSystem, dbCanal);
    }

    private void AddNoFireFittings(IMarkersFiltersInfo specFiltersInfo, IFittingDataObject fitting,
         int fittingCount)
    {
        if (fittingCount <= 0)
        {
            return;
        }

        _resultContainer.AppendDbObjects(fitting.GetDbObjects(specFiltersInfo, fittingCount));
    }

    private int GetFittingFireCount(IFittingDataObject fitting)
    {
        if (fitting is ScsCableFitting cableFitting)
        {
            return cableFitting.FireFittingCount;
        }

        if (fitting is ScsTubeFitting tubeFitting)
        {
            return tubeFitting.FireFittingCount;
        }

        if (fitting is ScsGcFitting gcFitting)
        {
            // Tray fittings carry a fire-proof flag instead of a count, so a fire-proof one counts
            // as 1 of its FittingCount. Other fitting types give 0, which puts their whole count
            // in the ordinary part.
            return gcFitting.IsFireProof ? 1 : 0;
        }

        return 0;
    }
}
