/*
 * Builds the root of a selection tree that groups electrical boards (shells) by building and
 * floor. SetShells sorts each shell by the floor contour of the ACAD object that owns it. Shells
 * with a contour go under a BuildingSelectionModel found or created for the matching building
 * index, and that node then places them under a floor node. Shells without a contour are gathered
 * into one WithoutBuildingSelectionModel, appended after the building nodes. Boards flattens the
 * leaves back out in the same order, and SetAllChecked pushes a checked state down to every board
 * leaf.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

/// <summary>
/// Модель всех зданий.
/// </summary>
public sealed class AllBuildingsSelectionModel : ItemComposite
{
    /// <summary>
    /// Установить шайбы.
    /// </summary>
    /// <param name="buildings">Здания.</param>
    /// <param name="shells">Шайбы.</param>
    public void SetShells(IReadOnlyList<IBuildingModelBuilding> buildings, IReadOnlyList<EtNode> shells)
    {
        // Collects shells that have no floor contour, so they can be added together under a single
        // "without building" node after the loop.
        var notBuildingDetailShells = new List<EtNode>();

        foreach (var shell in shells)
        {
            // Shells whose object is not an IAcadObject are skipped and appear nowhere in the
            // tree.
            var acadObject = shell.EtNodeObject as IAcadObject;
            if (acadObject == null)
                continue;
            var floorContour = acadObject.MainAcadNodeOwner.GetContour<IBuildingModelFloorContour>();
            //Если щит привязан к FloorContour, он выводиться в список зданий и этажей, если нет, он выводиться 
            //без привязки к зданию и этажу.
            if (floorContour != null)
            {
                // A shell whose contour's building index matches none of the given buildings is
                // dropped, because a null building leads to no further step.
                var building = GetBuilding(buildings, floorContour);
                if (building != null)
                    GetChildWithBuilding(building).AddShell(shell);
            }
            else
            {
                notBuildingDetailShells.Add(shell);
            }

        }

        // The extra node is created only when at least one shell lacked a contour, so an empty
        // group never appears.
        if (notBuildingDetailShells.Count > 0)
        {
            var child = new WithoutBuildingSelectionModel();
            child.AddShell(notBuildingDetailShells);
            Children.Add(child);
        }

        IsChecked = true;
    }

    /// <summary>
    /// Linear search by BuildingIndex that returns the first building with the contour's index, or
    /// null when none matches. If two buildings share an index, the earlier list entry wins.
    /// </summary>
    private IBuildingModelBuilding GetBuilding(IReadOnlyList<IBuildingModelBuilding> buildings,
        IBuildingModelFloorContour floorContour)
    {
        foreach (var building in buildings)
        {
            if (floorContour.BuildingIndex != building.BuildingIndex)
                continue;

            return building;
        }

        return null;
    }

    /// <summary>
    /// Reuses the child node whose Building equals the given one, or appends a new one, so all
    /// shells of one building share a node. Building nodes appear in the order their first shell
    /// arrives, not sorted by index.
    /// </summary>
    private BuildingSelectionModel GetChildWithBuilding(IBuildingModelBuilding building)
    {
        var records = GetChildren<BuildingSelectionModel>();
        if (records.Count > 0)
        {
            foreach (var record in records)
            {
                if (!Equals(record.Building, building))
                    continue;
                return record;
            }
        }

        var child = new BuildingSelectionModel(building);
        Children.Add(child);
        return child;
    }

    /// <summary>
    /// Returns a new list on each call: the boards of all building nodes first, then the boards
    /// that have no building.
    /// </summary>
    public IEnumerable<ElBoardSelectionModel> Boards
    {
        get
        {
            var buildings = new List<ElBoardSelectionModel>();
            foreach (var building in GetChildren<BuildingSelectionModel>())
            {
                buildings.AddRange(building.Boards);
            }

            foreach (var building in GetChildren<WithoutBuildingSelectionModel>())
            {
                buildings.AddRange(building.Boards);
            }

            return buildings;
        }
    }


    #region ItemBase interface

    public sealed override string Text
    {
        // The setter is empty, so the caption always comes from the localization dictionary.
        get => CaeProjectLocalizationDictionary.All.GetLocalizedString();
        set { }
    }

    public override IEnumerable<System.Enum> Images => new List<System.Enum>();

    public sealed override bool IsCheckable => true;

    public override bool IsCategoryCheckable => true;

    #endregion

    /// <summary>
    /// Sets only the board leaves through each child's SetChecked. The root's own IsChecked is not
    /// touched here.
    /// </summary>
    public void SetAllChecked()
    {
        foreach (var building in GetChildren<BuildingSelectionModel>())
        {
            building.SetChecked();
        }

        foreach (var building in GetChildren<WithoutBuildingSelectionModel>())
        {
            building.SetChecked();
        }
    }
}
