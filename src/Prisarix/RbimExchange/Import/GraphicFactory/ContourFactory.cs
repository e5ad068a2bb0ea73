/*
 * Turns a profile into ContourData: closed planar curves in the z = 0 plane, together with their
 * plane and the profile colour. Circle profiles become two half arcs around the circle centre.
 * Polyline profiles become a closed chain of bound lines on a plane through the origin. Any other
 * profile type is rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Guard.ThrowIf;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.ValueObjects.Common;
using Angle = Prisarix.ValueObjects.Common.Angle;

namespace Prisarix.RbimExchange.Import.GraphicFactory
{
    /// <summary>
    /// Реализует фабрику для создания объекта контура
    /// </summary>
    public sealed class ContourFactory : IContourFactory
    {
        /// <inheritdoc />
        public ContourData CreateContour(IEBimProfile profile, IRevitDocument familyDocument)
        {
            Argument.IsNull(profile, nameof(profile));
            Argument.IsNull(familyDocument, nameof(familyDocument));

            // The profile type decides the builder. Any type other than circle or polyline throws
            // ArgumentOutOfRangeException.
            switch (profile)
            {
                case EBimCircleProfile circleProfile:
                    return CreateCircleProfile(circleProfile, familyDocument);
                case EBimPolyLineProfile polyLineProfile:
                    return CreatePolyLineProfile(polyLineProfile, familyDocument);
                default:
                    throw new ArgumentOutOfRangeException(nameof(profile));
            }
        }

        private static ContourData CreateCircleProfile(EBimCircleProfile profile, IRevitDocument familyDocument)
        {
            // A zero radius returns null instead of ContourData, so callers get no contour for a
            // degenerate circle.
            if (profile.Radius.IsZero())
            {
                return null;
            }
            // The plane passes through the circle centre at z = 0, with the Z axis as its normal.
            // The arcs are built on this plane.
            IPlane profilePlane = familyDocument.GeometryFactory.PlaneFactory
                                                .CreateByNormalAndOrigin(Vector3D.ZAxis,
                                                                         new Position3D(profile.Center.X,
                                                                                        profile.Center.Y,
                                                                                        Coordinate.Zero));
            // The two arcs cover 0 to π and π to 2π, so joined end to end they trace the whole
            // circle as one closed loop.
            IArc[] curves =
            {
                familyDocument.GeometryFactory.ArcFactory.Create(profilePlane, profile.Radius, Angle.Zero, Angle.Pi),
                familyDocument.GeometryFactory.ArcFactory.Create(profilePlane, profile.Radius, Angle.Pi, Angle.TwoPi)
            };
            return new ContourData(curves, profilePlane, profile.Color);
        }

        private static ContourData CreatePolyLineProfile(EBimPolyLineProfile profile, IRevitDocument familyDocument)
        {
            // Each polyline point is projected onto z = 0 using only its X and Y.
            List<Position3D> points = profile.PolyLine.Select(p => new Position3D(p.X, p.Y, Coordinate.Zero)).ToList();
            var curves = new List<ICurve>();
            // The loop adds one line per pair of neighbouring points, so n points give n − 1
            // lines.
            for (int j = 0; j < profile.PolyLine.Count - 1; j++)
            {
                curves.Add(familyDocument.GeometryFactory.LineFactory.CreateBound(points[j], points[j + 1]));
            }

            // The closing line from the last point back to the first completes the loop. For
            // example, 4 points give 3 + 1 = 4 edges. On an empty polyline, Last() throws
            // InvalidOperationException.
            curves.Add(familyDocument.GeometryFactory.LineFactory.CreateBound(points.Last(), points[0]));
            // Unlike the circle case, the plane is anchored at the origin, because the points
            // already carry their own positions.
            IPlane contourBasis = familyDocument.GeometryFactory.PlaneFactory
                                                .CreateByNormalAndOrigin(Vector3D.ZAxis, Position3D.Zero);
            return new ContourData(curves, contourBasis, profile.Color);
        }
    }
}
