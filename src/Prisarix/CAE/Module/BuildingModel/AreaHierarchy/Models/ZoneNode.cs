using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Узел иерархии для пространственной области: дочерние контуры.
/// </summary>
/// <remarks>
/// Конструктор <c>internal</c> — экземпляры формирует
/// <see cref="Services.AreaHierarchyBuilder"/>. Контуры физические; узел
/// не хранит ссылок на них глобально.
/// </remarks>
public sealed class ZoneNode : AreaHierarchyNode<string, IBimZoneAreaContour>
{
    /// <summary>
    /// Zone ids are strings and must not be null; the checks follow the base constructor call.
    /// </summary>
    internal ZoneNode(string id, IEnumerable<IBimZoneAreaContour> physicalContours)
        : base(id, physicalContours)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        Guard.ThrowIf.Argument.IsNull(physicalContours);
    }
}
