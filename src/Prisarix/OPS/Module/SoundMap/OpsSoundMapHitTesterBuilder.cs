/*
 * Builds the ray hit tester for a sound map on one contour: that contour becomes the main layer,
 * and each other area contour with the same paperId whose outline intersects it becomes an
 * obstacle layer, each at its own contour height. If the database for that paperId is not open,
 * the scene holds only the main layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.SoundMap;

[Component]
public sealed class OpsSoundMapHitTesterBuilder : IOpsSoundMapHitTesterBuilder
{
    private readonly ISceneRayHitTesterFactory _sceneRayHitTesterFactory;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IObjectBankCollection _objectBankCollection;

    public OpsSoundMapHitTesterBuilder(
        ISceneRayHitTesterFactory sceneRayHitTesterFactory,
        IAcadDBSetter acadDBSetter,
        IObjectBankCollection objectBankCollection)
    {
        Guard.ThrowIf.Argument.IsNull(sceneRayHitTesterFactory, nameof(sceneRayHitTesterFactory));
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(objectBankCollection, nameof(objectBankCollection));

        _sceneRayHitTesterFactory = sceneRayHitTesterFactory;
        _acadDBSetter = acadDBSetter;
        _objectBankCollection = objectBankCollection;
    }


    public IContourRayHitTester Build(IAcadContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

        // The scene is read from the drawing anew on every call, so obstacle contours added since
        // the last call are picked up by the next Build.
        return _sceneRayHitTesterFactory.Create(GetRayHitScene(contour));
    }

    private RayHitScene GetRayHitScene(IAcadContour mainContour)
    {
        var mainFloor = new SoundRayHitLayer(mainContour, ContourHeightHelper.GetContourHeight(mainContour), isMainLayer: true);
        List<RayHitLayer> isolationsFloors = new();

        IReadOnlyList<IAcadContour> obstacleContours = GetObstacleContours(mainContour);
        isolationsFloors.AddRange(obstacleContours.Select(c =>
            new SoundRayHitLayer(c, ContourHeightHelper.GetContourHeight(c), isMainLayer: false)));

        return new RayHitScene(mainFloor, isolationsFloors);
    }


    private IReadOnlyList<IAcadContour> GetObstacleContours(IAcadContour mainContour)
    {
        IAcadNet net = mainContour.Net;
        // Obstacles are looked up by the main contour's paperId, so only contours sharing that
        // paperId are considered.
        int paperId = mainContour.AcId.paperId;


        bool isOpenedDb = _acadDBSetter.IsOpenedDB(paperId);

        if (!isOpenedDb)
        {
            return Array.Empty<IAcadContour>();
        }

        // isOpenedDb is always true here; the main contour is excluded by reference comparison,
        // and contours for which ContourIntersectionTool returns no intersection with the main
        // outline are dropped, so they never shade the map.
        return _objectBankCollection.GetObjects(typeof(IBimAreaContour), paperId, isOpenedDb)
            .Select(net.OpenObject)
            .OfType<IBimAreaContour>()
            .Where(c => c != mainContour) //Не включаем главный контур в затеняющие контуры
            .Where(c => ContourIntersectionTool.GetContourIntersection(mainContour.CurvePnts, c.CurvePnts).Count > 0) //Оставляем контуры, которые пересекаются с главным контуром
            .ToList();
    }
}
