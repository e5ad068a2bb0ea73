/*
 * Publishes building-model objects into exchange products, finding for each one the owner product
 * it goes under. Callers pass every object through ProcessObject and then call
 * ProcessDeferredObjects once. An object whose parent owner has no product in the context's parent
 * cache yet is deferred. Deferred objects are retried in passes while a pass still publishes
 * something, and the rest are placed on their floor product. An exception from a single publish
 * goes to the context output, and processing moves on to the next object.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Evos.Api.Model;

namespace Prisarix.CAE.Evos.Services;

internal sealed class EvosExporterObjectProcessor : IEvosExporterObjectProcessor
{
    private readonly IPublishContext _publishContext;

    /// <summary>
    /// Holds objects still waiting for an owner. During a pass, it collects the entries that fail
    /// again.
    /// </summary>
    private List<DeferredEvosExportableEntry> _deferred = [];

    /// <summary>
    /// During a pass, this holds the entries being retried. Swapping it with _deferred reuses both
    /// lists instead of allocating new ones each pass.
    /// </summary>
    private List<DeferredEvosExportableEntry> _nextPassDeferred = [];

    public EvosExporterObjectProcessor(IPublishContext publishContext)
    {
        Guard.ThrowIf.Argument.IsNull(publishContext);

        _publishContext = publishContext;
    }

    public void ProcessObject(EvosExportableObject exportableObject)
    {
        Guard.ThrowIf.Argument.IsNull(exportableObject);

        try
        {
            var objectType = GetExportableObjectType(exportableObject);
            // Object types with no registered publisher are skipped without any output.
            if (!_publishContext.MoveStrategiesCache.TryGetProductInstancePublisher(objectType, out var pipeline))
            {
                return;
            }

            var ownerProduct = GetOwnerProduct(exportableObject);
            // A null owner means the parent's product is not cached yet, or the floor has no
            // mapping. The entry keeps its publisher, so the lookup is not repeated.
            if (ownerProduct == null)
            {
                _deferred.Add(new DeferredEvosExportableEntry(exportableObject, pipeline));

                return;
            }

            pipeline.Publish(exportableObject, ownerProduct, _publishContext);
        }
        catch (Exception e)
        {
            // A failed object is logged and not deferred, so it is never retried.
            _publishContext.Output.ToOutput(e);
        }
    }

    public void ProcessDeferredObjects()
    {
        while (_deferred.Count > 0)
        {
            // Swap the lists so that _nextPassDeferred holds this pass's entries and an emptied
            // _deferred takes the retries. For example, with 5 deferred entries where 3 find
            // owners, 2 go back into _deferred. If the next pass publishes 0, the loop stops with
            // those 2 left.
            var snapshot = _nextPassDeferred;
            var next = _deferred;
            _deferred = snapshot;

            _nextPassDeferred = next;
            _deferred.Clear();

            // Only successful publishes count. Entries that throw are neither counted nor deferred
            // again, so a pass of all failures also ends the loop.
            var lastPassPublishedObjects = PublishDeferredObjects(_nextPassDeferred);
            if (lastPassPublishedObjects == 0)
            {
                break;
            }
        }

        // Entries whose parent never appeared are placed directly on their floor product.
        var failedToPublishCount = PublishOnFloor(_deferred);
        _deferred.Clear();

        // Only entries with no floor mapping count as failures. When it throws, the parent cache
        // below is left uncleared.
        if (failedToPublishCount > 0) throw new InvalidOperationException($"Failed to process {failedToPublishCount} deferred objects: neither parent nor floor product found.");

        _publishContext.ParentProductCache.Clear();
    }

    /// <summary>
    /// Publish exceptions are logged but do not add to the returned count.
    /// </summary>
    private int PublishOnFloor(List<DeferredEvosExportableEntry> entries)
    {
        var failedToPublishCount = 0;
        foreach (var entry in entries)
        {
            var floorProduct = GetFloorProduct(entry.ExportableObject);
            if (floorProduct == null)
            {
                failedToPublishCount++;
                continue;
            }

            try
            {
                entry.Publisher.Publish(entry.ExportableObject, floorProduct, _publishContext);
            }
            catch (Exception e)
            {
                _publishContext.Output.ToOutput(e);
            }
        }

        return failedToPublishCount;
    }

    private int PublishDeferredObjects(List<DeferredEvosExportableEntry> snapshot)
    {
        var publishedCount = 0;
        foreach (var entry in snapshot)
        {
            var ownerProduct = GetOwnerProduct(entry.ExportableObject);
            if (ownerProduct == null)
            {
                _deferred.Add(entry);
                continue;
            }

            try
            {
                entry.Publisher.Publish(entry.ExportableObject, ownerProduct, _publishContext);
                publishedCount++;
            }
            catch (Exception e)
            {
                _publishContext.Output.ToOutput(e);
            }
        }

        return publishedCount;
    }

    /// <summary>
    /// The type of the IEvosPublishableObject properties object is used when there is one.
    /// Otherwise the Acad object's type is used, and the result is the key for finding a publisher.
    /// </summary>
    private static Type GetExportableObjectType(EvosExportableObject exportableObject)
    {
        return exportableObject
                   .BuildingModelObject
                   .PropertiesObject as IEvosPublishableObject is { } publishableObject
            ? publishableObject.GetType()
            : exportableObject.AcadObject.GetType();
    }

    private IExchangeProduct? GetOwnerProduct(EvosExportableObject exportableObject)
    {
        Guard.ThrowIf.Argument.IsNull(exportableObject);

        var parentOwner = exportableObject.BuildingModelObject.ParentOwner;
        // Objects with no parent owner belong straight to their floor.
        if (!parentOwner.HasValue)
        {
            return GetFloorProduct(exportableObject);
        }

        // The product is only trusted when TryGet succeeds, and the second out value is discarded.
        var hasProduct = _publishContext.ParentProductCache.TryGet(parentOwner.Value, out var resultProduct, out var _);

        return hasProduct ? resultProduct : null;
    }

    private IExchangeProduct? GetFloorProduct(EvosExportableObject exportableObject)
    {
        var objectFloor = exportableObject.BuildingModelObject.Floor;
        // Each object must have a floor set, or this throws.
        Guard.ThrowIf.Variable.IsNull(objectFloor);

        var floorProduct = _publishContext.EvosFloorsMap.GetFloorMapping(objectFloor);

        // Gives null when the floor has no mapping, which callers treat as not yet publishable.
        return floorProduct?.FloorProduct;
    }
}
