/*
 * Turns the project model into a tree of specification groups, one per system element, following
 * the systems hierarchy from its roots. Cable totals are worked out once for the whole model and
 * keyed by element id. Each group then receives its counted devices, enclosures and strips plus
 * the cables of that element, and child groups are built recursively in the same way.
 */
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
namespace Prisarix.ASU.AddIn.Reports.Specification;

public static class ProjectEquipmentGroups
{
    public static ImmutableArray<SpecificationGroup> SpecificationGroups(this AsuProjectModel model, Func<CableSpanKey, SpanLength?> lengths)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(lengths);
        return GroupsOf(model, CablesOf(model, lengths), model.Systems.Roots);
    }

    private static ImmutableArray<SpecificationGroup> GroupsOf(AsuProjectModel model, ILookup<int, CatalogRecordCount> cables, ImmutableArray<DbAsuSystemElement> elements)
    {
        // Looking up an element that has no cables yields an empty sequence, so AddRange adds
        // nothing.
        return [.. elements.Select(element => new SpecificationGroup(model.Systems.TitleOf(element), RecordsOf(model, element).AddRange(cables[element.DbId]), GroupsOf(model, cables, model.Systems.ChildrenOf(element))))];
    }

    private static ImmutableArray<CatalogRecordCount> RecordsOf(AsuProjectModel model, DbAsuSystemElement element)
    {
        return [.. model.Nodes.CountDevices(element).AddRange(model.Arrangements.CountEnclosuresAndStrips(element)).Select(count => new CatalogRecordCount(count.Device, count.Count))];
    }

    private static ILookup<int, CatalogRecordCount> CablesOf(AsuProjectModel model, Func<CableSpanKey, SpanLength?> lengths)
    {
        // The key is the element id plus the cable's type and id. The same cable in two elements
        // gives two entries, while spans of one cable within one element are summed.
        Dictionary<(int element, ProjectRowKey type), (IDbObject cable, double metres)> cables = [];
        foreach (CableLine line in model.Cables.Lines())
        {
            if (!line.InSpecification)
                continue;
            if (line.Cable is not IDbObject cable)
                continue;
            foreach (CableSpan span in line.Spans)
            {
                // Spans with no element or no known length are skipped, so they add nothing to any
                // total.
                if (span.Element is not { } element)
                    continue;
                if (lengths(span.Key) is not { } length)
                    continue;
                ProjectRowKey type = new(cable.GetType(), cable.DbId);
                // Running sum of metres with reserve: for example, spans of 10.5 and 4.5 for the
                // same cable and element give 15.
                cables[(element.DbId, type)] = (cable, cables.TryGetValue((element.DbId, type), out (IDbObject, double) entry) ? entry.Item2 + length.WithReserveMetres : length.WithReserveMetres);
            }
        }

        // Metres become an order quantity only after summing, once for each element and cable.
        return cables.ToLookup(entry => entry.Key.element, entry => new CatalogRecordCount(entry.Value.cable, CableMetres.ToOrder(entry.Value.metres)));
    }
}
