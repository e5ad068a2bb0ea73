using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using CaeBuildingModel = Prisarix.CAE.Module.BuildingModel.BuildingModel;
using BuildingModelService = Prisarix.CAE.Module.BuildingModel.BuildingModelService;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.IFaces;

namespace Prisarix.Piping.Common.Module;

/// <summary>
/// Builds the buildings of a plan (buildings, floors, rooms) and the 3D model made from them; it
/// is also the builder of the building model and of its drawing.
/// </summary>
public interface IBuildingModelService : Prisarix.CAE.Module.BuildingModel.IBuildingModelDwgBuilder
{
    /// <summary>
    /// Raised for each model object the 3D generation makes.
    /// </summary>
    event EventHandler<ModelObjectGeneratedEventArgs>? ModelObjectGenerated;

    /// <summary>
    /// Whether the room contour layer is shown in the 3D model.
    /// </summary>
    bool RoomLayerVisibleIn3D { get; set; }

    /// <summary>
    /// True only while the 3D model of a net is being generated.
    /// </summary>
    bool IsGenerating3DModelForNet();

    /// <summary>
    /// Generates the 3D model of the current plan.
    /// </summary>
    void Generate();

    /// <summary>
    /// Draws the 3D model objects of an area hierarchy.
    /// </summary>
    void GenerateHierarchy3DDwg(IReadOnlyList<ModelObjectWithPlanObject> modelObjects);

    /// <summary>
    /// Lets the user pick one of <paramref name="buildings"/>; null when cancelled.
    /// </summary>
    IBuildingModelBuilding? SelectBuilding(List<CaeBuildingModel> buildings);

    /// <summary>
    /// Lets the user pick a building and its floors; with <paramref name="isSilent"/> the only choice is taken without asking.
    /// </summary>
    BuildingModelService.BuildingAndFloorsSelection? SelectBuildingAndFloors(ICollection<CaeBuildingModel> buildings, bool isSilent = false);

    /// <summary>
    /// Shows the building model wizard.
    /// </summary>
    void ShowBuildingModelWizard();

    /// <summary>
    /// Makes the buildings of the net <paramref name="net"/> from its contours.
    /// </summary>
    List<CaeBuildingModel> CreateBuildings(IAcadNet net);

    /// <summary>
    /// False (after telling the user) when a floor of <paramref name="building"/> has no floor marker.
    /// </summary>
    bool CheckFloorsWoMarkers(IBuildingModelBuilding building);
}
