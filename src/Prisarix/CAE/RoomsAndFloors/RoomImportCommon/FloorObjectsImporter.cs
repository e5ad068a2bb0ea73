/*
 * Brings the CAD graphic objects on a floor contour in line with the graphic objects of an
 * imported storey. ImportObjects finds the floor's marker and uses its area position as the offset
 * for every imported installation point. A storey object whose UniqId matches the GraphicObjectId
 * of an object already on the floor updates that object in place, and every other storey object is
 * created through the factory. Floor objects that no storey object matched are deleted afterwards.
 * Layer name, mesh shells and rotation are derived by the same helpers on both the create and
 * update paths.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadGraphicObject;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    [Component]
    public sealed class FloorObjectsImporter : IFloorObjectsImporter
    {
        private readonly ICadGraphicObjectFactory _cadGraphicObjectFactory;
        private readonly IFloorMarkerForFloor _floorMarkerForFloor;
        private readonly IAcadLayerService _layerService;

        public FloorObjectsImporter(
            ICadGraphicObjectFactory cadGraphicObjectFactory,
            IFloorMarkerForFloor floorMarkerForFloor,
            IAcadLayerService layerService
        )
        {
            Guard.ThrowIf.Argument.IsNull(layerService, nameof(layerService));
            Guard.ThrowIf.Argument.IsNull(floorMarkerForFloor, nameof(floorMarkerForFloor));
            Guard.ThrowIf.Argument.IsNull(cadGraphicObjectFactory, nameof(cadGraphicObjectFactory));

            _cadGraphicObjectFactory = cadGraphicObjectFactory;
            _floorMarkerForFloor = floorMarkerForFloor;
            _layerService = layerService;
        }

        /// <summary>
        /// floor must also be an IAcadContour. When no marker is found the method returns before
        /// anything is created, updated or deleted, so the floor keeps its current objects.
        /// </summary>
        public void ImportObjects(IBuildingModelFloorContour floor, IBuildingStoreyView storey)
        {
            Guard.ThrowIf.Argument.IsNull(storey, nameof(storey));
            Guard.ThrowIf.Argument.IsNull(floor, nameof(floor));
            var cadFloor = floor as IAcadContour;
            Guard.ThrowIf.Variable.IsNull(cadFloor, nameof(cadFloor));
            var marker = _floorMarkerForFloor.GetFloorMarker(cadFloor);
            if (marker == null)
                return;

            var markerPos = ((IAreaObject)marker).AreaPosition;
            // This is a snapshot of the floor's graphic objects taken before any create, so
            // objects created in the loop are not in it and the deletion pass cannot remove them.
            var floorGraphicObjects = GetFloorGraphicObjects(floor);
            var updatedGraphicObjects = new List<CadGraphicObject>();

            foreach (var graphicObject in storey.GraphicObjects)
            {
                // This is a linear search by id. If two floor objects share an id, only the first
                // is matched and the other one is deleted below.
                var existGraphicObject = floorGraphicObjects.FirstOrDefault(x => x.GraphicObjectId == graphicObject.UniqId);
                if (existGraphicObject != null)
                {
                    UpdateObject(existGraphicObject, graphicObject, markerPos);
                    updatedGraphicObjects.Add(existGraphicObject);
                }
                else
                {
                    CreateObject(graphicObject, markerPos);
                }
            }

            // Anything on the floor that no storey object matched by id is deleted, for example an
            // object whose source is no longer in the storey.
            foreach (var notUpdatedObject in floorGraphicObjects.Where(x => !updatedGraphicObjects.Contains(x)))
            {
                notUpdatedObject.Delete();
            }
        }

        private void CreateObject(IGraphicObjectView graphicObject, Point3d gliphPos)
        {
            var importPoint = gliphPos + graphicObject.InstallationPoint; 
            _cadGraphicObjectFactory.CreateObject(
                graphicObject.UniqId,
                GetLayerName(graphicObject),
                importPoint,
                graphicObject.GraphicNameId,
                GetShellEntity(graphicObject),
                GetRotationGraphicData(graphicObject));
        }

        private void UpdateObject(CadGraphicObject existGraphicObject, IGraphicObjectView graphicObject, Point3d gliphPos)
        {
            // The object is moved in XY with Z set to 0, and the Z of the import point goes to
            // SetGraphic as a separate value. The create path passes the full point to the factory
            // instead.
            var importPoint = gliphPos + graphicObject.InstallationPoint;
            existGraphicObject.MoveToPosition(new Point3d(importPoint.X, importPoint.Y, 0));
            var layer = new AcadSystemLayer(GetLayerName(graphicObject), CwColor.None);
            // The layer is created in the object's paperId before the graphic is assigned to it.
            _layerService.CreateLayer(existGraphicObject.AcId.paperId, layer);
            existGraphicObject.SetGraphic(
                graphicObject.GraphicNameId,
                layer,
                GetShellEntity(graphicObject),
                importPoint.Z,
                GetRotationGraphicData(graphicObject));
        }

        private RotationGraphicData GetRotationGraphicData(IGraphicObjectView graphicObject)
        {
            var rotationData = graphicObject.RotationData;
            return new RotationGraphicData(rotationData.BasisX, rotationData.BasisY, rotationData.BasisZ);
        }

        /// <summary>
        /// Each mesh becomes one shell coloured by its material. Triangle vertices are flattened in
        /// order, so each triangle's three points stay consecutive for CreateFrom3PointsFaces; two
        /// triangles give a six-point list. Every vertex passes through
        /// VectorToPointConvertor.ConvertFromMToMm.
        /// </summary>
        private IReadOnlyList<ShellEntity> GetShellEntity(IGraphicObjectView graphicObject)
        {
            return graphicObject.Meshes
                .Select(x => new ShellEntity(
                    MeshFactory.CreateFrom3PointsFaces(x.Mesh
                        .SelectMany(t => t.Vertices)
                        .Select(v => VectorToPointConvertor.ConvertFromMToMm(v)).ToList()
                    ), x.Material.Color)).ToList();
        }

        /// <summary>
        /// The name is a fixed prefix plus the object name in upper case, so names that differ only
        /// in case share one layer.
        /// </summary>
        private string GetLayerName(IGraphicObjectView graphicObject)
        {
            return "IMPORTED_FROM_REVIT_" + graphicObject.Name.ToUpper();
        }

        /// <summary>
        /// Only area objects that are CadGraphicObject instances are returned, and ToList fixes the
        /// set at the time of the call.
        /// </summary>
        private IReadOnlyList<CadGraphicObject> GetFloorGraphicObjects(IAreaContour floor)
        {
            return floor.AreaObjects.OfType<CadGraphicObject>().ToList();
        }
    }
}
