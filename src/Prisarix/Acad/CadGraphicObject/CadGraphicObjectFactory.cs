/*
 * Creates and saves a graphic object in a new net. It places the object at the given X and Y with
 * Z 0, turns on permanent 3D display, and records the id and category. It then creates a layer
 * named after the category for the object's paperId and passes the entities, the position's Z as
 * graphic height, and the rotation to SetGraphic before saving. RotationGraphicData carries the
 * three basis vectors that SetGraphic converts into rotation angles.
 */
using System.Collections.Generic;
using Prisarix.Acad.Net;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadGraphicObject
{
    [Component]
    public sealed class CadGraphicObjectFactory : 
        ICadGraphicObjectFactory
    {
        private readonly IWoObjectFactory _objectFactory;
        private readonly IAcadLayerService _layerService;
        private readonly IAcadNetFactory _netFactory;

        public CadGraphicObjectFactory(IWoObjectFactory objectFactory,
            IAcadLayerService layerService,
            IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(layerService, nameof(layerService));
            Guard.ThrowIf.Argument.IsNull(objectFactory, nameof(objectFactory));
            _objectFactory = objectFactory;
            _layerService = layerService;
            _netFactory = netFactory;
        }

        public GlobalId CreateObject(string keyId,
            string categoryLayerName,
            Point3d objectPosition, 
            string graphicNameId, 
            IReadOnlyList<IShellEntity> shellEntities,
            RotationGraphicData rotationData)
        {
            Guard.ThrowIf.Argument.IsNull(shellEntities, nameof(shellEntities));
            Guard.ThrowIf.Argument.IsNull(categoryLayerName, nameof(categoryLayerName));
            Guard.ThrowIf.Argument.IsNull(keyId, nameof(keyId));

            var net = _netFactory.NewNet();

            // Создаем графический объект
            var graphicObject = _objectFactory.CreateObject(net, ObjectId.Null, typeof(CadGraphicObject),
                    new Point3d(objectPosition.X, objectPosition.Y, 0), 0, Point3d.AxeZ) as
                CadGraphicObject;
            // The cast yields null if the factory returns nothing or another type; the guard stops
            // there before any property is set.
            Guard.ThrowIf.Variable.IsNull(graphicObject, nameof(graphicObject));

            graphicObject.Permanent3DView = true;
            graphicObject.GraphicObjectId = keyId;
            graphicObject.GraphicObjectCategory = categoryLayerName;

            // The layer has no colour (CwColor.None), and its name equals the category, which
            // Get3DObjectLayer also returns.
            AcadSystemLayer systemLayer = new(categoryLayerName, CwColor.None);
            _layerService.CreateLayer(graphicObject.AcId.paperId, systemLayer);

            // Назначаем графический объект
            graphicObject.SetGraphic(graphicNameId, systemLayer, shellEntities,
                objectPosition.Z, rotationData);

            // Save comes last so the persisted object already carries its properties, layer and
            // graphic; the returned AcId identifies it to callers.
            graphicObject.Save();
            return graphicObject.AcId;
        }
    }

    /// <summary>
    /// Immutable set of three basis vectors for the graphic's rotation; a default-constructed value
    /// leaves all three at default(Point3d).
    /// </summary>
    public struct RotationGraphicData
    {
        public RotationGraphicData(Point3d basisX, Point3d basisY, Point3d basisZ)
        {
            BasisX = basisX;
            BasisY = basisY;
            BasisZ = basisZ;
        }
        
        public Point3d BasisX { get; }
        
        public Point3d BasisY { get; }
        
        public Point3d BasisZ { get; }
    }
}
