using System.Windows;
using System.Windows.Media;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Approximates a smooth curve through the given points as a polyline.
    /// </summary>
    internal static class WpfSplineCreator
    {
        /// <summary>
        /// Tension of a curve built without one: the usual cardinal spline (Catmull-Rom).
        /// </summary>
        private const double DefaultTension = 0.5;

        /// <summary>
        /// Sampling step, in units of the points, of a curve built without one.
        /// </summary>
        private const double DefaultTolerance = 0.25;

        /// <summary>
        /// An open, unfilled figure through <paramref name="pts"/> with one tension for every point.
        /// </summary>
        internal static PathFigure CreateSpline(PointCollection pts, double tension)
        {
            return CreateSpline(pts, tension, null, false, false, DefaultTolerance);
        }

        /// <summary>
        /// An open curve through <paramref name="pts"/> with the usual tension.
        /// </summary>
        public static PolyLineSegment CreateSplineLine(PointCollection pts)
        {
            return CreateSplineLine(pts, DefaultTension, null, false, false, DefaultTolerance);
        }

        /// <summary>
        /// Returns null for a null or empty collection; the figure starts at pts[0].
        /// </summary>
        internal static PathFigure CreateSpline(PointCollection pts, double tension, DoubleCollection tensions, bool isClosed, bool isFilled, double tolerance)
        {
            if (pts is not { Count: >= 1 })
            {
                return null;
            }

            var bezierSegment = new PathFigure { IsClosed = isClosed, IsFilled = isFilled, StartPoint = pts[0] };
            bezierSegment.Segments.Add(CreateSplineLine(pts, tension, tensions, isClosed, isFilled, tolerance));
            var geometry = new PathGeometry();
            geometry.Figures.Add(bezierSegment);
            return bezierSegment;
        }

        /// <summary>
        /// A single point gives an empty segment. Two open points use themselves as outer
        /// neighbours. Two closed points go there and back as two segments.
        /// </summary>
        public static PolyLineSegment CreateSplineLine(PointCollection pts, double tension, DoubleCollection tensions, bool isClosed, bool isFilled, double tolerance)
        {
            if (pts is not { Count: >= 1 })
            {
                return null;
            }

            var result = new PolyLineSegment();
            if (pts.Count < 2) // not enough
            {
                return result;
            }

            if (pts.Count == 2)
            { // line
                if (!isClosed)
                {
                    Segment(result.Points, pts[0], pts[0], pts[1], pts[1], tension, tension, tolerance);
                }
                else
                { // closed "line"
                    Segment(result.Points, pts[1], pts[0], pts[1], pts[0], tension, tension, tolerance);
                    Segment(result.Points, pts[0], pts[1], pts[0], pts[1], tension, tension, tolerance);
                }
            }
            else
            { // shape, 3 points or more
                // Per-point tensions are cycled when fewer than the points: with 3 tensions and 5
                // points, point 4 uses tensions[1] and tensions[2].
                var tensions_is_active = tensions is { Count: > 0 };
                for (var i = 0; i < pts.Count; i++)
                {
                    var tension_left = tensions_is_active ? tensions[i % tensions.Count] : tension;
                    var tension_right = tensions_is_active ? tensions[(i + 1) % tensions.Count] : tension;
                    // The first segment takes the last point as its previous neighbour only when
                    // the curve is closed.
                    if (i == 0)
                    { // first
                        Segment(result.Points,
                                isClosed ? pts[^1] : pts[0],
                                pts[0],
                                pts[1],
                                pts[2],
                                tension_left,
                                tension_right,
                                tolerance);
                    }
                    else if (i == pts.Count - 2)
                    { // before last
                        Segment(result.Points,
                                pts[i - 1],
                                pts[i],
                                pts[i + 1],
                                isClosed ? pts[0] : pts[i + 1],
                                tension_left,
                                tension_right,
                                tolerance);
                    }
                    else if (i == pts.Count - 1)
                    { // last
                        // The last point adds a segment only when closed, joining it back to
                        // pts[0].
                        if (isClosed)
                        {
                            Segment(result.Points, pts[i - 1], pts[i], pts[0], pts[1], tension_left, tension_right, tolerance);
                        }
                    }
                    else
                    {
                        Segment(result.Points,
                        pts[i - 1],
                        pts[i],
                        pts[i + 1],
                        pts[i + 2],
                        tension_left,
                        tension_right,
                        tolerance);
                    }
                }
            }
            return result;
        }

        //little mathematical hint yourself here, by setting x = 2pi * delta where delta is
        //in the range from 0 to 1 and inserting into y = a*x*x*x+b*x*x+c*x+d with
        // a = -2*(y1-y2) + (T1+T2)
        // b = 3*(y1-y2) - T2 - 2*T1
        // c = T1
        // d = y1
        //you end with
        /* y = -2*(y1-y2)*d*d*d + (T1+T2)*d*d*d + 3*(y1-y2)*d*d-T2*d*d-2T1*d*d+T1*d+y1
           y = [-2*(y1-y2)+(T1+T2)]*d*d*d + [3(y1-y2)-T2-2T1]*d*d+T1*d+y1
        */
        //for curves the same is true as for the a-coeeficients so (what should hardly be a surprise)
        //both (T1 and T2) have the same influece for calclulating the y-values

        private static void Segment(PointCollection points, Point pt0, Point pt1, Point pt2, Point pt3, double T1, double T2, double tolerance)
        {
            // Tangents at pt1 and pt2 come from their neighbours, scaled by T1 and T2. At x = 0
            // the cubic gives pt1 and at x = 1 it gives pt2.
            var ax = T1 * (pt2.X - pt0.X);
            var ay = T1 * (pt2.Y - pt0.Y);
            var bx = T2 * (pt3.X - pt1.X);
            var by = T2 * (pt3.Y - pt1.Y);

            var a1 = ax + bx + 2.0 * pt1.X - 2.0 * pt2.X;
            var a2 = ay + by + 2.0 * pt1.Y - 2.0 * pt2.Y;

            var b1 = (-2.0 * ax - bx - 3.0 * pt1.X + 3.0 * pt2.X);
            var b2 = (-2.0 * ay - by - 3.0 * pt1.Y + 3.0 * pt2.Y);

            var currX = ax;
            var currY = ay;

            var currX0 = pt1.X;
            var currY0 = pt1.Y;

            // Sample count is Manhattan length over tolerance: from (0,0) to (30,40) with
            // tolerance 7 gives 10. The loop then adds 9 points, x = 1/9 to 1. pt1 is skipped
            // because it is already the previous end or StartPoint. A count of 1 or less adds
            // nothing.
            var d = (int) ((System.Math.Abs(pt1.X - pt2.X) + System.Math.Abs(pt1.Y - pt2.Y)) / tolerance);

            for (var i = 1; i < d; i++)
            {
                var x = (double) i / (d - 1);
                var res = new Point(a1 * x * x * x + b1 * x * x + currX * x + currX0, a2 * x * x * x + b2 * x * x + currY * x + currY0);
                points.Add(res);
            }
        }
    }
}
