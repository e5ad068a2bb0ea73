/*
 * Represents one building in the board selection tree and sorts its shells into floor nodes.
 * AddShell resolves the shell's floor contour again and matches it against the building's Floors.
 * It then adds the shell to a FloorSelectionModel that is reused for each floor. Boards and
 * SetChecked walk those floor nodes.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public sealed class BuildingSelectionModel : ItemComposite
{
    public BuildingSelectionModel(IBuildingModelBuilding building)
    {
        Building = building;
        IsChecked = true;
    }

    /// <summary>
    /// The shell is silently dropped if its object is not an IAcadObject, if it has no floor
    /// contour, or if the contour belongs to none of this building's floors.
    /// </summary>
    public void AddShell(EtNode shell)
    {
        if (!(shell.EtNodeObject is IAcadObject acadObj))
            return;
        var floorContour = acadObj.MainAcadNodeOwner.GetContour<IBuildingModelFloorContour>();
        if (floorContour == null)
            return;

        var buildingModelFloor = GetFloor(floorContour);
        if (buildingModelFloor == null)
            return;

        GetChildWithFloor(buildingModelFloor).AddShell(shell);
    }

    /// <summary>
    /// Compares floor contours with Equals and returns the first floor that wraps the same contour,
    /// or null when none does.
    /// </summary>
    private IBuildingModelFloorWrapper GetFloor(IBuildingModelFloorContour floorContour)
    {
        foreach (var floor in Building.Floors)
        {
            if (!Equals(floor.FloorContour, floorContour))
                continue;
            return floor;
        }

        return null;
    }

    /// <summary>
    /// Reuses the floor node whose Floor equals the given one, otherwise appends a new node. Floor
    /// nodes therefore appear in the order shells arrive.
    /// </summary>
    private FloorSelectionModel GetChildWithFloor(IBuildingModelFloorWrapper floor)
    {
        var records = GetChildren<FloorSelectionModel>();
        if (records.Count > 0)
        {
            foreach (var record in records)
            {
                if (!Equals(record.Floor, floor))
                    continue;
                return record;
            }
        }

        var child = new FloorSelectionModel(floor);
        Children.Add(child);
        return child;
    }

    public IEnumerable<ElBoardSelectionModel> Boards
    {
        get
        {
            var floors = new List<ElBoardSelectionModel>();
            foreach (var floor in GetChildren<FloorSelectionModel>())
            {
                floors.AddRange(floor.Boards);
            }

            return floors;
        }
    }

    /// <summary>
    /// Set once in the constructor. AllBuildingsSelectionModel compares against this value with
    /// Equals to find this node again.
    /// </summary>
    public IBuildingModelBuilding Building { get; }



    #region ItemBase interface

    public sealed override string Text
    {
        get => Building.FullPathText;
        set { }
    }

    public override IEnumerable<System.Enum> Images => new List<System.Enum>();

    public sealed override bool IsCheckable => true;

    public override bool IsCategoryCheckable => true;

    #endregion

    /// <summary>
    /// Checks every board under every floor. The building and floor nodes' own IsChecked values are
    /// left as they are.
    /// </summary>
    public void SetChecked()
    {
        foreach (var floor in GetChildren<FloorSelectionModel>())
        {
            floor.SetChecked();
        }
    }
}
