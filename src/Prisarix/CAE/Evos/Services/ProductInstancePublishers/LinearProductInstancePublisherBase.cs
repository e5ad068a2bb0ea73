/*
 * Builds the placement frame for one straight segment, with its origin at the start point and
 * local Z along the segment.
 */
using System;
using Prisarix.Acad.BuildingModel;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers
{
    public class LinearProductInstancePublisherBase : EvosProductInstancePublisher
    {
        protected TransformationMatrix GetCanalTransformation(Point3d startPoint, Point3d endPoint, IBuildingModelObject bmo)
        {
            Point3d zAxis = endPoint - startPoint;
            var normalZAxis = Point3d.AxeZ;

            Point3d axisX;
            Point3d axisZ;
            Point3d axisY;

            // Vertical segments cannot use a cross product with world Z, since it would be zero,
            // so their X and Y come from the building object's axes instead.
            if (zAxis.IsCodirectional(normalZAxis))
            {
                axisZ = Point3d.AxeZ;
                axisX = bmo.AxisY;
                axisY = -bmo.AxisX;

                if (bmo is ElementModel emo && emo.IsWhSwapped)
                {
                    Rotate90Degrees();
                }
            }
            else if (zAxis.IsParallel(normalZAxis))
            {
                // Reached only for downward segments, since the codirectional case is tested
                // first.
                axisZ = -Point3d.AxeZ;
                axisX = bmo.AxisX;
                axisY = -bmo.AxisY;

                if (bmo is ElementModel emo && emo.IsWhSwapped)
                {
                    Rotate90Degrees();
                }
            }
            else
            {
                // Example: a segment along world X gives Z = (1, 0, 0), X = worldZ × Z = (0, 1, 0)
                // and Y = Z × X = (0, 0, 1).
                axisZ = zAxis.Normalize();
                axisX = normalZAxis.CrossProduct(axisZ).Normalize();
                axisY = axisZ.CrossProduct(axisX).Normalize();

                // In this branch only a ConnectorModel's swap flag turns the frame.
                if (bmo is ConnectorModel conn && conn.IsWhSwapped)
                {
                    Rotate90Degrees();
                }
            }

            void Rotate90Degrees()
            {
                // Turns X a quarter turn about Z and rebuilds Y from Z × X so the frame stays
                // orthogonal.
                axisX = axisX.GetRotated(axisZ, Math.PI / 2);
                axisY = axisZ.CrossProduct(axisX).Normalize();
            }

            return ToTransformationMatrix(startPoint, axisX, axisY, axisZ);
        }
    }
}
