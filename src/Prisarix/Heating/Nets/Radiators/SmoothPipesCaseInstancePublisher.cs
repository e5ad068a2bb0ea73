/*
 * Exports a SmoothPipesCase to the Evos model as one linear instance per register pipe fragment.
 * If the base PrepareExportObjects step fails, or the building object is virtual, or the object is
 * not a SmoothPipesCase, nothing is published. Otherwise each fragment goes through the same
 * steps. It is wrapped as a pipe and published. It gets an id numbered per AcId through a counter
 * kept in the context export cache. It is placed between its two axis end points expressed in
 * floor coordinates. Finally, it gets a straight two-point interpolation axis of the same length.
 */
using Evos.Api.Model.PredefinedFamilies;
using Prisarix.Acad;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Utils.Point3d;
using Evos.Api.Model;
using Evos.Api.Model.Graphic;
using Prisarix.Utils;
using System.Collections.Generic;
using Prisarix.Utils.Geometry;
using Prisarix.Common.Guard;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

namespace Prisarix.Heating.Nets.Radiators
{
    public sealed class SmoothPipesCaseInstancePublisher : LinearProductInstancePublisherBase, IEvosProductInstancePublisher
    {
        public void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            EvosExportableObject converterObject;
            AcadObject unknownObject;
            if (!PrepareExportObjects(publishObject, product, context, out converterObject, out unknownObject))
                return;
            
            if (converterObject.BuildingModelObject.Virtual) return;
            var SmoothPipesCase = unknownObject as SmoothPipesCase;
            if (SmoothPipesCase == null) return;
            var _SrDataDb = SmoothPipesCase.GetRegisterPipesFragments(true);
            // The per-AcId counter lives in the context's export cache under this publisher rather
            // than in a local. Fragments of one case therefore get numbers 1, 2, 3 and so on, and
            // each number yields a distinct id.
            var _InsertsCount = context.ExportCache.GetOrAdd<GlobalId, int>(this, "");
            var acId = SmoothPipesCase.AcId;
            var floor = converterObject.BuildingModelObject;
            var buildingCoordinates = new Matrix3d();
            // Builds the floor's coordinate system from its center and axes; fragment end points
            // are multiplied by it below.
            buildingCoordinates.SetToCoordinateSystem(floor.Center, floor.AxisX, floor.AxisY, floor.AxisZ);
            
            foreach (var fragment in _SrDataDb)
            {
                 
                ThrowIf.Argument.IsNull(fragment, "frag");
                // The fragment stores a radius, while the wrapper is given twice that value; for
                // example, a radius of 10 gives 20.
                var pipe = new PipeWrapper(fragment.DbPipe, fragment.Radius * 2);
                                   
                var canalInstance = PublishInstanceFromDbObject(unknownObject, pipe, product, context);


                // The first fragment of an AcId inserts 1. Each later one finds the key present
                // and increments it.
                if (!_InsertsCount.TryAdd(acId, 1))
                    _InsertsCount[acId]++;

                var idCanal = acId.ToGuid(_InsertsCount[acId]);
                canalInstance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, idCanal);
                
                // The Z column of the fragment's rotation matrix serves as the pipe axis
                // direction.
                var direction = Matrix3DFactory.CreateRotationMatrix(
                        fragment.AlphaRot, fragment.BetaRot, fragment.GammaRot).Z;
                
                // End points lie half the length either side of the center. For example, center
                // (0,0,0), direction (1,0,0) and length 500 give (-250,0,0) and (250,0,0).
                var c1 = fragment.Center - direction * (fragment.Length / 2.0);
                var c2 = fragment.Center + direction * (fragment.Length / 2.0);

                
                var cFloor1 = c1 * buildingCoordinates;
                var cFloor2 = c2 * buildingCoordinates;
              
                var transformation = GetCanalTransformation(cFloor1, cFloor2, floor);
                AttachInstanceToFloor(context, canalInstance, converterObject, transformation);

                // The local axis runs from the origin along Z for the distance between the two
                // floor end points, and is then transformed by the helper.
                var interpolatePositions = MeshGraphicHelper.TransformPoints(
                        new List<Point3d>
                        {
                            Point3d.Zero,
                            new Point3d(0, 0, (cFloor2 - cFloor1).Length()),
                        });
                canalInstance.Properties.SetValue(
                    EvosFamilies.Axis.InterpolationPoints, interpolatePositions);
            }

        }
    }
}
