/*
 * Publishes a linear building object, a connector or an element with a section trace, as one
 * instance per straight segment of its polyline. Points come from GetSegmentPoints in world
 * coordinates, each consecutive pair becomes a segment whose local geometry runs from the origin
 * along Z, and the transform from GetCanalTransformation places that local Z on the real segment;
 * every segment gets its own id from the export cache counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.CAE.Evos.Models;
using Prisarix.Utils.Point3d;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Extensions;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Utils;
using Evos.Api.Model;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers
{
    public sealed class LinearProductInstancePublisher : LinearProductInstancePublisherBase, IEvosProductInstancePublisher
    {
        public void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            if (!PrepareExportObjects(publishObject, product, context, out EvosExportableObject exportableObject, out AcadObject acadObject))
            {
                return;
            }

            // Objects that are neither connectors nor elements with a SectionTraceViewPart produce
            // nothing.
            if (!GetSegmentPoints(exportableObject, out List<Point3d> points))
            {
                return;
            }

            if (exportableObject.BuildingModelObject.Virtual)
            {
                return;
            }

            // Without a properties object there is no database object to derive the product from,
            // so nothing is published.
            object propertiesObject = exportableObject.BuildingModelObject.PropertiesObject;
            if (propertiesObject is null)
            {
                return;
            }

            // N points give N - 1 segments; with 4 points the loop runs for i = 0, 1, 2, and with
            // fewer than 2 points it does not run at all.
            for (var i = 0; i < points.Count - 1; i++)
            {
                CreateLinearSegment(product, context, points, acadObject, propertiesObject, exportableObject, i);
            }
        }

        private void CreateLinearSegment(IExchangeProduct product, IPublishContext context, IReadOnlyList<Point3d> points, IAcadObject acadObject,
            object propertiesObject, EvosExportableObject exportableObject, int segNumber)
        {
            var startPoint = points[segNumber];
            var endPoint = points[segNumber + 1];

            // The segment is modelled locally from the origin along Z with the real length; for a
            // start at (0, 0, 0) and an end at (3000, 4000, 0) the local end is (0, 0, 5000).
            var segmentPoints = new List<Point3d> { Point3d.Zero, new Point3d(0, 0, (endPoint - startPoint).Length()) };
            var exportableSegmentPoints = MeshGraphicHelper.TransformPoints(segmentPoints);
            // Segments whose transformed ends coincide within Meter.Epsilon are skipped before any
            // instance is created, so zero-length pieces leave no registry entry.
            if (exportableSegmentPoints[0].Equals(exportableSegmentPoints[1], Meter.Epsilon))
            {
                return;
            }

            var instance = PublishInstanceFromDbObject(acadObject, propertiesObject, product, context);
            // Called once per segment, so segments of the same drawing object get successive
            // counter values 1, 2, 3 and thus distinct ids.
            var objectId = ModelObjectIdGenerator.GenerateIdBasedOnExportCache(acadObject.AcId, this, context);
            instance.KeyProperties.SetValue(global::Evos.Api.Model.PredefinedFamilies.GraphicFamilies.ModelObjectId.ObjectId, objectId);
            var transform = GetCanalTransformation(startPoint, endPoint, exportableObject.BuildingModelObject);
            AttachInstanceToFloor(context, instance, exportableObject, transform);
            instance.Properties.SetValue(global::Evos.Api.Model.PredefinedFamilies.EvosFamilies.Axis.InterpolationPoints, exportableSegmentPoints);
        }

        private static bool GetSegmentPoints(EvosExportableObject exportableObject, out List<Point3d> points)
        {
            switch (exportableObject.BuildingModelObject)
            {
                case ConnectorModel connectorModel:
                    points = connectorModel.Points;
                    return true;
                case ElementModel elementModel:
                {
                    var sectionTraceViewPart = elementModel.ViewParts.OfType<SectionTraceViewPart>().FirstOrDefault();
                    if (sectionTraceViewPart != null)
                    {
                        var transformationMatrix = new Matrix3d();
                        transformationMatrix.SetToCoordinateSystem(elementModel.Center, elementModel.AxisX, elementModel.AxisY, elementModel.AxisZ);
                        // Curve points are local to the element and are moved into world
                        // coordinates by the element's center and axes.
                        points = sectionTraceViewPart.CurvePoints.Select(p => p * transformationMatrix).ToList();
                        return true;
                    }

                    break;
                }
            }

            points = new List<Point3d>();
            return false;
        }
    }
}
