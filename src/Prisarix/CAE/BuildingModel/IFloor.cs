using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.BuildingModel;

/// <summary>
/// A floor is keyed by the pair of building number and floor number.
/// </summary>
public interface IFloor : IProcessModelProvider
{
    /// <summary>
    /// Номер здания
    /// </summary>
    int BuildingNumber { get; }
        
    /// <summary>
    /// Номер этажа 
    /// </summary>
    int FloorNumber { get; }
    
    /// <summary>
    /// Объекты площади
    /// </summary>
    IEnumerable<IAreaObject> AreaObjects { get; }
        
    /// <summary>
    /// Список контуров этажа.
    /// </summary>
    IReadOnlyList<IBuildingModelFloorContour> FloorContours { get; set; }

    /// <summary>
    /// Зоны объекта.
    /// </summary>
    IReadOnlyList<ITerritory> Territories { get; }
        
    /// <summary>
    /// Помещения объекта.
    /// </summary>
    IReadOnlyList<IRoom> Rooms { get; }
}
