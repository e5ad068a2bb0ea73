/*
 * A territory node keyed by a string id that holds its territory area contours. Instances can only
 * be created inside this assembly.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Узел иерархии для территории: дочерние пространственные области.
/// </summary>
public sealed class TerritoryNode : AreaHierarchyNode<string, IBimTerritoryAreaContour>
{
    internal TerritoryNode(string id, IEnumerable<IBimTerritoryAreaContour> physicalContours)
        : base(id, physicalContours)
    {
        Guard.ThrowIf.Argument.IsNull(physicalContours);
        // Both arguments are checked only after the base constructor has already received them.
        Guard.ThrowIf.Argument.IsNull(id);
    }
}
