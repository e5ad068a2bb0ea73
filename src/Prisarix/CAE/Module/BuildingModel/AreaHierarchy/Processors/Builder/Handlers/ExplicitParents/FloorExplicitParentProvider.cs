using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.ExplicitParents;

/// <summary>
/// Поставщик явных родительских связей для этажей.
/// <para>
/// Каждый этаж в качестве родителя имеет здание с которым связан индексом.
/// </para>
/// </summary>
/// <seealso cref="IExplicitParentProvider" />
[Component]
internal sealed class FloorExplicitParentProvider : IExplicitParentProvider
{
    /// <inheritdoc />
    public IEnumerable<ParentLink> GetParentLinks(
        IReadOnlyList<AreaHierarchyNode> nodes)
    {
        Guard.ThrowIf.Argument.IsNull(nodes, nameof(nodes));

        // ToDictionary throws if two building nodes share an Id, so each building id must be
        // created once.
        var buildingsById = nodes.OfType<BuildingNode>()
            .ToDictionary(static building => building.Id);

        foreach (var floor in nodes.OfType<FloorNode>())
        {
            // A floor whose building node is missing is a construction error; BuildingNodeCreator
            // is expected to have created a node for every floor's building index.
            if (!buildingsById.TryGetValue(floor.Id.BuildingId, out var building))
            {
                throw new InvalidOperationException(
                    $"Building {floor.Id.BuildingId} was not created for floor {floor.Id.Number}.");
            }

            yield return new ParentLink(floor, building);
        }
    }
}
