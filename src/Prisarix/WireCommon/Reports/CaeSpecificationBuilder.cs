/*
 * Produces a specification document by giving SpecTableBuilder the selected objects together with
 * this instance as the extra-object collector. Its CollectObjects expands the root objects through
 * every level of child report objects and drops types whose name contains "ElFiderUtilities". Each
 * registered collector then runs on that expanded set, and the union of their results is returned.
 * Collectors take part only if added through AddCollector before BuildDocument. The building model
 * starts empty and is filled only by InitBuildingModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Studio.DocCore;

namespace Prisarix.WireCommon.Reports;

public  sealed class CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> : IExtraObjectCollector
    where TSpecificationFloorType: SpecificationFloor, new()
    where TFloorType: class, IBuildingModelFloorContour
{
    private readonly IDocumentObjectsFilter _documentObjectsFilter;
    private readonly IMarkersFiltersInfo _specFiltersInfo;

    /// <summary>
    /// Collectors run in the order added, and each receives the same expanded set.
    /// </summary>
    private List<IExtraObjectCollector> ExtraObjectCollectors { get; } = new List<IExtraObjectCollector>();

    public SpecBuildingModel<TSpecificationFloorType, TFloorType> BuildingModel { get; private set; } =
        new SpecBuildingModel<TSpecificationFloorType, TFloorType>();

    #region Constructors

    public CaeSpecificationBuilder(IDocumentObjectsFilter documentObjectsFilter, IMarkersFiltersInfo specFiltersInfo)
    {
        Guard.ThrowIf.Argument.IsNull(specFiltersInfo, nameof(specFiltersInfo));
        Guard.ThrowIf.Argument.IsNull(documentObjectsFilter, nameof(documentObjectsFilter));
        
        _documentObjectsFilter = documentObjectsFilter;
        _specFiltersInfo = specFiltersInfo;
    }

    public void InitBuildingModel(IAcadNet net)
    {
        // A new model replaces the old one, so data from a previous net never carries over.
        BuildingModel = new SpecBuildingModel<TSpecificationFloorType, TFloorType>();
        BuildingModel.InitializeReport(net);
    }

    #endregion

    public DocReport BuildDocument(IAcadNet net, List<IDbSpecificationObject> objList,
        List<IDbSpecificationObject> addList, string specPattern, string documentType)
    {
        var specTableBuilder = new SpecTableBuilder(_documentObjectsFilter, _specFiltersInfo);
        // Duplicates in objList collapse in the set, while addList is passed on unchanged.
        return specTableBuilder.Build(net, new HashSet<IDbSpecificationObject>(objList), addList, this, specPattern, documentType);
    }

    HashSet<IDbSpecificationObject> IExtraObjectCollector.CollectObjects(IAcadNet net,
        HashSet<IDbSpecificationObject> rootObjects,
        HashSet<IDbSpecificationObject> rootSpecObjects, IMarkersFiltersInfo specFiltersInfo)
    {
        // The expanded set includes the roots themselves as well as all their descendants.
        var recObjList = GetRecursiveObjects(rootObjects);
        // A substring test on the runtime class name, so any type whose name contains that text is
        // excluded.
        recObjList = new HashSet<IDbSpecificationObject>(recObjList.Where(x => !x.GetType().Name.Contains("ElFiderUtilities")));

        var tempCreatedObjects = new HashSet<IDbSpecificationObject>();
        foreach (var coll in ExtraObjectCollectors)
        {
            var createdObjects = coll.CollectObjects(net, recObjList, rootSpecObjects, specFiltersInfo);
            tempCreatedObjects.UnionWith(createdObjects);
        }

        // Only objects produced by collectors are returned, not the expanded input. With no
        // collectors the result is empty.
        return tempCreatedObjects;
    }

    private HashSet<IDbSpecificationObject> GetRecursiveObjects(HashSet<IDbSpecificationObject> rootObjs)
    {
        var recObjList = new HashSet<IDbSpecificationObject>();
        recObjList.UnionWith(rootObjs);

        var childObjectList = new HashSet<IDbSpecificationObject>();
        // A null root is skipped by the null-conditional call. It has still been copied into the
        // result by the UnionWith above.
        foreach (var item in rootObjs)
        {
            var childObjs = item?.GetChildReportObjects(_specFiltersInfo);
            if (childObjs is null)
            {
                continue;
            }

            foreach (var childObj in childObjs)
            {
                if (childObj is null)
                {
                    // A null child stops the whole collection rather than being skipped.
                    throw new NullReferenceException($"Get null from {item.GetType()} in {nameof(childObjs)}");
                }

                childObjectList.Add(childObj);
            }
        }

        if (childObjectList.Count > 0)
        {
            // Each recursion handles one generation. Example: root A has children B and C, and B
            // has child D. This call gathers {B, C}, the recursive call gathers {D}, and the
            // result is {A, B, C, D}.
            recObjList.UnionWith(GetRecursiveObjects(childObjectList));
        }

        return recObjList;
    }


    public  void AddCollector(IExtraObjectCollector collector)
    {
        ExtraObjectCollectors.Add(collector);
    }
}
