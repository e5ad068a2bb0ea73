/*
 * Groups a flat list of spaces into buildings and floors. Each space finds its building by name
 * and its floor by storey name, creating either one on first sight, and is then added to that
 * floor. At the end every building is sorted, which orders and numbers its floors, derives floor
 * heights and sorts each floor's spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

public sealed class BuildingFromSpacesFactory
{
    private const int DefaultBuildingNumber = 1;

    private readonly IReadOnlyList<Interfaces.ISpaceView> _spaces;
    /// <summary>
    /// Keyed by building name only, so a later space with the same name but a different building
    /// number goes into the first building found. The dictionary lives as long as the factory.
    /// </summary>
    private readonly Dictionary<string, Interfaces.IBuildingView> _buildings = new Dictionary<string, Interfaces.IBuildingView>();

    public BuildingFromSpacesFactory(IReadOnlyList<Interfaces.ISpaceView> spaces)
    {
        Guard.ThrowIf.Argument.IsNull(spaces);
        _spaces = spaces;
    }

    public IReadOnlyList<Interfaces.IBuildingView> GetBuildings()
    {
        foreach (var space in _spaces)
        {
            var building = GetBuilding(space.BuildingName, space.BuildingNumber);
            var floor = building.GetFloorForSpace(space);
            floor.AddSpace(space);
        }
        _buildings.Values.ToList().ForEach(b => b.Sort());
        return _buildings.Values.ToList();
    }

    private Interfaces.IBuildingView GetBuilding(string spaceBuildingName, string spaceBuildingNumber)
    {
        if (!_buildings.TryGetValue(spaceBuildingName, out var building))
        {
            // A null number falls back to building 1. Otherwise the string is parsed with
            // Convert.ToInt32, so a value such as "2" gives building 2, and text that is not an
            // integer throws.
            building = spaceBuildingNumber == null
                           ? new BuildingView(spaceBuildingName, DefaultBuildingNumber)
                           : new BuildingView(spaceBuildingName, Convert.ToInt32(spaceBuildingNumber));
            _buildings.Add(spaceBuildingName, building);
        }
        return building;
    }
}
