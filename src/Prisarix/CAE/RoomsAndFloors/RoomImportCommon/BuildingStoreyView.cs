/*
 * Storey view that holds a floor's spaces and graphic objects, plus the comparers used to order
 * storeys and spaces. Storeys compare by Elevation, which lets a building's floor list be sorted
 * bottom to top. Spaces inside a storey are ordered by name through SpaceComparer when Sort is
 * called. Number and Height start at zero and are meant to be filled in later, by
 * BuildingView.Sort or by an importer.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils;
namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

public sealed class BuildingStoreyView : Interfaces.IBuildingStoreyView, IComparable<Interfaces.IBuildingStoreyView>
{
    private readonly List<Interfaces.ISpaceView> _spaces = new List<Interfaces.ISpaceView>();
    private readonly List<Interfaces.IGraphicObjectView> _graphicObjects = new List<Interfaces.IGraphicObjectView>();

    public BuildingStoreyView(Interfaces.IBuildingView building, string name, double elevation, string id = null)
    {
        Guard.ThrowIf.Argument.IsNull(building);

        // A null id is stored as an empty string, so Id is never null.
        Id = id ?? string.Empty;
        Name = name;
        Elevation = elevation;
        Building = building;
    }

    public BuildingStoreyView(Interfaces.IBuildingView building,
                              string name,
                              double elevation,
                              IReadOnlyList<Interfaces.ISpaceView> spaces,
                              IReadOnlyList<Interfaces.IGraphicObjectView> graphicObjects,
                              string id = null)
    {
        Guard.ThrowIf.Argument.IsNull(building);
        Guard.ThrowIf.Argument.IsNull(spaces);
        Guard.ThrowIf.Argument.IsNull(graphicObjects);

        Id = id ?? string.Empty;
        Name = name;
        Elevation = elevation;
        Building = building;
        // The given lists are copied into the storey's own lists, so later changes made through
        // AddSpace or AddGraphicObject do not touch the caller's lists.
        _spaces.AddRange(spaces);
        _graphicObjects.AddRange(graphicObjects);
    }

    public override string ToString()
    {
        return Building.Name + " : " + Name;
    }

    public Interfaces.IBuildingView Building { get; }
    public string Id { get; }
    public string Name { get; }
    public double Elevation { get; }
    /// <summary>
    /// Stays 0 unless set. BuildingView.Sort sets it for every floor except the topmost one.
    /// </summary>
    public double Height { get; set; }
    public int Number { get; private set; }

    public void AddGraphicObject(Interfaces.IGraphicObjectView graphicObject)
    {
        Guard.ThrowIf.Argument.IsNull(graphicObject);
        _graphicObjects.Add(graphicObject);
    }

    public void SetStoreyNumber(int number)
    {
        Number = number;
    }

    /// <summary>
    /// The list is returned as a read-only view of the live list, so it reflects spaces added or
    /// sorted afterwards.
    /// </summary>
    public IReadOnlyList<Interfaces.ISpaceView> Spaces => _spaces;

    public IReadOnlyList<Interfaces.IGraphicObjectView> GraphicObjects => _graphicObjects;

    public void AddSpace(Interfaces.ISpaceView space)
    {
        _spaces.Add(space);
    }

    public void Sort()
    {
        _spaces.Sort(new SpaceComparer());
    }

    /// <summary>
    /// Orders by Elevation alone. Two storeys at the same elevation compare as equal, and their
    /// relative order after a sort is not defined.
    /// </summary>
    public int CompareTo(Interfaces.IBuildingStoreyView other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return Elevation.CompareTo(other.Elevation);
    }
}

/// <summary>
/// Null spaces sort before non-null ones, and two nulls are equal. Otherwise the order is whatever
/// StringNumberCompareHelper gives for the two names.
/// </summary>
internal sealed class SpaceComparer : System.Collections.Generic.IComparer<Interfaces.ISpaceView>
{
    public int Compare(Interfaces.ISpaceView x, Interfaces.ISpaceView y)
    {
        if (x == null && y == null)
            return 0;
        if (x == null)
            return -1;
        if (y == null)
            return 1;

        return StringNumberCompareHelper.Compare(x.Name, y.Name);
    }
}
