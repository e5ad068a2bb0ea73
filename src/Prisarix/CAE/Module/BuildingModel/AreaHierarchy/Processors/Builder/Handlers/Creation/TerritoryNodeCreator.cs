/*
 * Creates one territory node per normalized territory id. Contours with a null, empty or
 * whitespace id all share the empty key and become a single territory. That territory is still
 * added, but with a warning.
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
/// Обработчик создающий в иерархии узлы с информацией о территорий.
/// </summary>
/// <seealso cref="INodeCreator" />
[Component]
internal sealed class TerritoryNodeCreator : INodeCreator
{
    /// <inheritdoc />
    public void CreateNodes(AreaHierarchyBuildContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));

        // Normalizing first makes null and whitespace ids fall into the same group. Ordinal
        // ordering puts the empty key before any non-empty id.
        var territoryGroups = HierarchyBuilderHelper.GroupAndOrderById(
            context.AllContours.OfType<IBimTerritoryAreaContour>(),
            static contour => HierarchyBuilderHelper.NormalizeId(contour.Id),
            StringComparer.Ordinal);

        foreach (var territoryGroup in territoryGroups)
        {
            context.AddNode(new TerritoryNode(territoryGroup.Key, territoryGroup));

            // After normalization, only the empty key can match here. The warning text depends on
            // whether one contour or several were merged, and the group's contours are attached to
            // the warning.
            if (string.IsNullOrWhiteSpace(territoryGroup.Key))
            {
                context.AddWarning(
                    territoryGroup.Count() == 1
                        ? LocalizationManagerExtension.GetLocalizedString(
                            CaeProjectLocalizationDictionary.КонтурТерриторииИмеетПустойИдентификатор_)
                        : LocalizationManagerExtension.GetLocalizedString(
                            CaeProjectLocalizationDictionary
                                .КонтурыТерриторийСПустымИдентификаторомОбъединеныВОднуТерриторию_),
                    territoryGroup);
            }
        }
    }
}
