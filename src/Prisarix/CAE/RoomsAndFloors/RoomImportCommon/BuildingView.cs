/*
 * Building view that owns its floor list. Floors arrive either through GetFloorForSpace, which
 * creates one per distinct storey name, or through AddFloor. Sort then orders the floors by
 * elevation, numbers them from zero, sorts their spaces and derives each floor's height from the
 * one above it.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

public sealed class BuildingView : IBuildingView
{
    private readonly Dictionary<string, IBuildingStoreyView> _floorsDictionary = new Dictionary<string, IBuildingStoreyView>();
    private readonly List<IBuildingStoreyView> _floors = new List<IBuildingStoreyView>();

    public BuildingView(string name, int number)
    {
        Name = name;
        Number = number;
    }

    public string Name { get; }

    public int Number { get; }

    public IReadOnlyList<IBuildingStoreyView> Floors => _floors;

    public IBuildingStoreyView GetFloorForSpace(ISpaceView room)
    {
        // Floors are looked up by storey name. The first space seen for a name sets that floor's
        // elevation, and later spaces with a different ElevationStorey do not change it.
        if (!_floorsDictionary.TryGetValue(room.StoreyName, out var floor))
        {
            floor = new BuildingStoreyView(this, room.StoreyName, room.ElevationStorey);
            _floorsDictionary.Add(room.StoreyName, floor);
            _floors.Add(floor);
        }
        return floor;
    }

    public void AddFloor(IBuildingStoreyView storey)
    {
        Guard.ThrowIf.Argument.IsNull(storey);
        // Floors added here are not entered in the name dictionary, so GetFloorForSpace will not
        // find them and may create a second floor with the same name.
        _floors.Add(storey);
    }

    public void Sort()
    {
        _floors.Sort();
        // With elevations 0, 3000 and 6000, the floors get numbers 0, 1 and 2 and heights 3000,
        // 3000 and the top floor's unchanged Height.
        for (int i = 0; i < _floors.Count; i++)
        {
            _floors[i].SetStoreyNumber(i);
            _floors[i].Sort();
            if (i != 0)
            {
                var height = _floors[i].Elevation - _floors[i - 1].Elevation;
                _floors[i - 1].Height = height;
            }
        }
    }
}
