using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Узел иерархии для здания: дочерние этажи.
/// </summary>
/// <remarks>
/// Конструктор <c>internal</c> — экземпляры формирует
/// <see cref="Services.AreaHierarchyBuilder"/>. Контуры физические; узел
/// не хранит ссылок на них глобально.
/// </remarks>
public sealed class BuildingNode : AreaHierarchyNode<int, IBimBuildingAreaContour>
{
    /// <summary>
    /// The null check runs only after the base constructor has already received the contours, so it
    /// cannot protect the base from a null argument.
    /// </summary>
    internal BuildingNode(int id, IEnumerable<IBimBuildingAreaContour> physicalContours)
        : base(id, physicalContours)
    {
        Guard.ThrowIf.Argument.IsNull(physicalContours);
    }
}
