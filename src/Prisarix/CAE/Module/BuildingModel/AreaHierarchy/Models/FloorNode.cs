using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Узел иерархии для этажа: дочерние пространственные области.
/// </summary>
/// <remarks>
/// У разных зданий могут быть этажи с одинаковым номером (например, этаж "1" есть
/// и у первого, и у второго здания), поэтому <see cref="FloorId"/> включает
/// в себя идентификатор здания. Конструктор <c>internal</c> — экземпляры
/// формирует <see cref="Services.AreaHierarchyBuilder"/>.
/// </remarks>
public sealed class FloorNode : AreaHierarchyNode<FloorId, IBuildingModelFloorContour>
{
    /// <summary>
    /// Floor nodes are keyed by building id plus floor number, so equal floor numbers in different
    /// buildings stay distinct.
    /// </summary>
    internal FloorNode(FloorId id, IEnumerable<IBuildingModelFloorContour> physicalContours)
        : base(id, physicalContours)
    {
    }
}
