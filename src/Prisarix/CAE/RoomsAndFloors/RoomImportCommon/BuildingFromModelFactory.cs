/*
 * Builds one building view from an imported model. Each model level becomes a storey that carries
 * that level's spaces and its graphic objects, and storeys are added in the order the model lists
 * its levels. GetBuildings creates a single name-id generator and a single mesh cache and passes
 * both to every level, so graphic ids resolved on one level are reused on later ones. Both level
 * helpers read _model directly, and the storey id is the level's Id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Prisarix.Platform.Localization;
using Prisarix.Acad;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.Ifaces.Contours;

using Prisarix.Acad.BuildingModel.IFaces;
namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

public sealed class BuildingFromModelFactory
{

    private readonly RoomImportCommon.Data.Model _model;

    public BuildingFromModelFactory(RoomImportCommon.Data.Model model)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        _model = model;
    }

    /// <summary>
    /// The result always holds exactly one building, named and numbered from _model.Building. The
    /// storeys are neither sorted nor numbered here, so their Number and Height keep their defaults
    /// until something else sets them.
    /// </summary>
    public IReadOnlyList<Interfaces.IBuildingView> GetBuildings()
    {
        var graphicNameIdGenerator = new GraphicNameIdGenerator();
        // The cache is keyed by graphic id and shared across all levels, so each id becomes one
        // MeshView instance no matter how many elements or levels refer to it.
        var meshViewCache = new Dictionary<int, MeshView>();
        var building = new BuildingView(_model.Building.Name, _model.Building.Number);
        foreach (var level in _model.Building.Levels)
        {
            var buildingStorey = new BuildingStoreyView(building,
                                                        level.Name,
                                                        level.ElevationInMm,
                                                        GetLevelSpaceViews(level),
                                                        GetLevelGraphicObjectViews(level, graphicNameIdGenerator, meshViewCache),
                                                        level.Id);
            building.AddFloor(buildingStorey);
        }
        return new List<Interfaces.IBuildingView>() { building };
    }

    private IReadOnlyList<Interfaces.IGraphicObjectView> GetLevelGraphicObjectViews(
        RoomImportCommon.Data.Level level,
        GraphicNameIdGenerator graphicNameIdGenerator,
        Dictionary<int, MeshView> meshViewCache)
    {
        List<Interfaces.IGraphicObjectView> graphicObjectViews = new List<Interfaces.IGraphicObjectView>();
        foreach (var graphicElement in level.Elements)
        {
            // Meshes are resolved lazily through the cache. For example, if element A lists
            // graphic ids [5, 7] and element B lists [7], MeshView 7 is built from _model.Graphics
            // once, for A, and B receives that same instance.
            var meshes = graphicElement.GraphicIds.Select(x =>
            {
                if (!meshViewCache.TryGetValue(x, out var meshView))
                {
                    var graphic = _model.Graphics[x];
                    meshView = new MeshView(x, graphic.Material, graphic.Mesh);
                    meshViewCache.Add(x, meshView);
                }
                return meshView;
            }).ToList();
            var installationPoint = new Point3d(
                graphicElement.InstallationPoint.X,
                graphicElement.InstallationPoint.Y,
                graphicElement.InstallationPoint.Z);
            var graphicNameId = graphicNameIdGenerator.GetGraphicNameId(level.Id, graphicElement.GraphicIds);
            var graphicObjectView = new GraphicObjectView(
                graphicElement.Id,
                graphicElement.Type,
                level.Name,
                graphicNameId,
                meshes,
                installationPoint,
                graphicElement.RotationData);
            graphicObjectViews.Add(graphicObjectView);
        }
        return graphicObjectViews;
    }

    private List<Interfaces.ISpaceView> GetLevelSpaceViews(RoomImportCommon.Data.Level level)
    {
        // Maps each spatial element one to one into a SpaceView, keeping the level's order, with
        // the height passed through as given in millimetres.
        return level.SpatialElements.Select(spatialElement =>
        {
            return new SpaceView(spatialElement.Id,
                                 spatialElement.Number,
                                 spatialElement.Name,
                                 spatialElement.Contour,
                                 spatialElement.HeightInMm) as Interfaces.ISpaceView;
        }).ToList();
    }
}
