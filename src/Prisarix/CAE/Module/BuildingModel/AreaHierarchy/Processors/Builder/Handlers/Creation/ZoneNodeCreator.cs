/*
 * Creates one zone node per normalized zone id, in ordinal id order. It follows the same rules as
 * territory creation: every contour without a usable id goes into one zone with the empty id. That
 * zone is kept, and a warning is raised.
 */
using System;
using System.Linq;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.Creation;

/// <summary>
/// Обработчик создающий в иерархии узлы с информацией о зоне.
/// </summary>
/// <seealso cref="INodeCreator" />
[Component]
internal sealed class ZoneNodeCreator : INodeCreator
{
    /// <inheritdoc />
    public void CreateNodes(AreaHierarchyBuildContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));

        // Null, empty and whitespace ids all become the empty string, so contours with those ids
        // form one group instead of several.
        var zoneGroups = HierarchyBuilderHelper.GroupAndOrderById(
            context.AllContours.OfType<IBimZoneAreaContour>(),
            static contour => HierarchyBuilderHelper.NormalizeId(contour.Id),
            StringComparer.Ordinal);

        foreach (var zoneGroup in zoneGroups)
        {
            context.AddNode(new ZoneNode(zoneGroup.Key, zoneGroup));

            // The node is added before the warning, so a zone without an id still appears in the
            // hierarchy. One contour gets the single-contour message, and several get the
            // merged-zones message, with the group's contours attached.
            if (string.IsNullOrWhiteSpace(zoneGroup.Key))
            {
                context.AddWarning(
                    zoneGroup.Count() == 1
                        ? LocalizationManagerExtension.GetLocalizedString(
                            CaeProjectLocalizationDictionary.КонтурЗоныИмеетПустойИдентификатор_)
                        : LocalizationManagerExtension.GetLocalizedString(
                            CaeProjectLocalizationDictionary
                                .КонтурыЗонСПустымИдентификаторомОбъединеныВОднуЗону_),
                    zoneGroup);
            }
        }
    }
}
