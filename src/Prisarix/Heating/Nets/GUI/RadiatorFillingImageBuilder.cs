/*
 * Draws a schematic preview of a radiator's connection layout as a WPF vector image on a fixed 600
 * by 400 canvas. GetImage paints a white background and the radiator outline. DrawChokes then
 * draws a short pipe stub for each choke position the config marks present, the Maevski tap symbol
 * is optionally added, and a bypass may join two chokes. Every position comes from GetChokePoints,
 * which maps a ChokeIds value to a fixed stub on the canvas. DrawBypass and DrawMaevskiTap derive
 * their geometry from those same stubs, so moving a stub also moves everything attached to it.
 */
namespace Prisarix.Heating.Nets.GUI
{
    using JetBrains.Annotations;
    using Prisarix.Extensions;
    using Prisarix.Heating.DB.DbObjects;
    using Prisarix.Heating.Nets.Radiators;
    using Prisarix.Kit.ImageContainer;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    internal static class RadiatorFillingImageBuilder
    {
        private const int MaevskiTapLegLineLength = 10;
        private const int MaevskiTapTriangleSideLength = 20;

        private const int BorderWidth = 600;
        private const int BorderHeight = 400;
        private const int RadiatorWidth = 400;
        private const int RadiatorHeight = 250;
        /// <summary>
        /// Integer division happens before the conversion to double: X = (600-400)/2 = 100 and Y =
        /// (400-250)/2 = 75. The radiator therefore spans x 100..500 and y 75..325, and the
        /// literals 500 and 325 used below are its right and bottom edges.
        /// </summary>
        private const double RadiatorRectX = (BorderWidth - RadiatorWidth) / 2;
        private const double RadiatorRectY = (BorderHeight - RadiatorHeight) / 2;

        /// <summary>
        /// Horizontal stubs sit ChokeOffsetY (50) inside the radiator's top and bottom edges, at y
        /// 125 and y 275. Vertical stubs sit at x 100+133 = 233 and x 400-133+100 = 367.
        /// </summary>
        private const int ChokeOffsetX = 133;
        private const int ChokeOffsetY = 50;
        
        #region Public methods

        public static IImageSource GetImage(
            RadiatorFillingConfig radiatorFilling,
            bool drawMaevskiTap)
        {
            var drawingGroup = new DrawingGroup();

            // The drawing is complete only once the context is closed, and the using block closes
            // it before the group is wrapped into the image.
            using (var dc = drawingGroup.Open())
            {
                var chokePen = new Pen(BlackBrash, 4);
                var radiatorPen = new Pen(BlackBrash, 1);

                dc.DrawRectangle(
                    new SolidColorBrush(Colors.White),
                    null,
                    new Rect(0, 0, BorderWidth, BorderHeight));
                dc.DrawRectangle(
                    null,
                    radiatorPen,
                    new Rect(RadiatorRectX, RadiatorRectY, RadiatorWidth, RadiatorHeight));

                DrawChokes(chokePen, dc, radiatorFilling);

                if (drawMaevskiTap)
                {
                    DrawMaevskiTap(chokePen, dc, radiatorFilling);
                }

                // Equal ids would collapse the bypass to a single point, so a bypass is drawn only
                // between two different chokes.
                if (radiatorFilling.IsPresentBypass && radiatorFilling.FirstChokeId != radiatorFilling.SecondChokeId)
                {
                    DrawBypass(dc, chokePen, radiatorFilling);
                }
            }

            return new ImageContainer(new DrawingImage(drawingGroup));
        }
        #endregion

        private static readonly Brush BlackBrash = new SolidColorBrush(Colors.Black);
        
        #region Onwer methods

        /// <summary>
        /// Рисует обводной трубок не учитывая маевский кран.
        /// </summary>
        private static void DrawBypass(DrawingContext dc, Pen chokePen, RadiatorFillingConfig radiatorFilling)
        {
            // Both ends must be drawn chokes. Otherwise the bypass would have nothing to attach
            // to, so it is skipped.
            if (!(radiatorFilling.IsPresent(radiatorFilling.FirstChokeId)
                  && radiatorFilling.IsPresent(radiatorFilling.SecondChokeId)))
            {
                return;
            }

            GetChokePoints(radiatorFilling.FirstChokeId, out var firstChokePnt1, out var firstChokePnt2);
            GetChokePoints(radiatorFilling.SecondChokeId, out var secondChokePnt1, out var secondChokePnt2);

            // The bypass is anchored at the middle of each stub. Examples: (50,125) for
            // FirstLeftTop, (550,275) for FirstRightBottom, (233,362.5) for SecondRightTop and
            // (367,37.5) for SecondLeftBottom.
            Point firstBypassPnt = new Point((firstChokePnt2.X + firstChokePnt1.X) / 2, (firstChokePnt2.Y + firstChokePnt1.Y) / 2);
            Point secondBypassPnt = new Point((secondChokePnt2.X + secondChokePnt1.X) / 2, (secondChokePnt2.Y + secondChokePnt1.Y) / 2);

            // Two stubs in the same outer band of the canvas share one coordinate, so a single
            // straight segment joins them.
            if (IsBypassLeft(firstBypassPnt, secondBypassPnt)
                || IsBypassRight(firstBypassPnt, secondBypassPnt)
                || IsBypassBottom(firstBypassPnt, secondBypassPnt)
                || IsBypassTop(firstBypassPnt, secondBypassPnt))
            {
                dc.DrawLine(chokePen, firstBypassPnt, secondBypassPnt);
            }
            else if (IsBypassTopAndBottom(firstBypassPnt, secondBypassPnt))
            {
                // Here one end is above the radiator and the other below it, so the route goes
                // round the side at x 50 or x 550, depending on whether the first point lies right
                // of the canvas centre at 300. For SecondLeftTop (233,37.5) and SecondRightTop
                // (233,362.5), x is 50 and the three segments are (233,37.5)-(50,37.5),
                // (233,362.5)-(50,362.5) and (50,37.5)-(50,362.5).
                var xVal = 50.0;

                if (firstBypassPnt.X > 300)
                {
                    xVal += 500;
                }

                dc.DrawLine(chokePen, firstBypassPnt, new Point(xVal, firstBypassPnt.Y));
                dc.DrawLine(chokePen, secondBypassPnt, new Point(xVal, secondBypassPnt.Y));
                dc.DrawLine(
                    chokePen,
                    new Point(xVal, firstBypassPnt.Y),
                    new Point(xVal, secondBypassPnt.Y));
            }
            else if (IsBypassTopAndNotBottom(firstBypassPnt, secondBypassPnt))
            {
                // Both ends rise to y 37.5, halfway up the top margin. For FirstLeftTop with
                // SecondLeftTop, the first segment is (50,125)-(50,37.5), the second has zero
                // length, and the third runs along y 37.5 to x 233.
                var yVal = RadiatorRectY / 2;

                dc.DrawLine(chokePen, firstBypassPnt, new Point(firstBypassPnt.X, yVal));
                dc.DrawLine(chokePen, secondBypassPnt, new Point(secondBypassPnt.X, yVal));
                dc.DrawLine(
                    chokePen,
                    new Point(firstBypassPnt.X, yVal),
                    new Point(secondBypassPnt.X, yVal));
            }
            else
            {
                // The remaining pairs, such as stubs on opposite sides or a side stub paired with
                // one below, are routed along y 375 under the radiator. FirstLeftTop with
                // FirstRightTop drops both points from y 125 to y 375 and joins them there.
                var yVal = 375.0;

                dc.DrawLine(chokePen, firstBypassPnt, new Point(firstBypassPnt.X, yVal));
                dc.DrawLine(chokePen, secondBypassPnt, new Point(secondBypassPnt.X, yVal));
                dc.DrawLine(
                    chokePen,
                    new Point(firstBypassPnt.X, yVal),
                    new Point(secondBypassPnt.X, yVal));
            }
        }
        #endregion
        
        #region Service methods
        /// <summary>
        /// These four tests ask whether both midpoints lie in the same outer band (left of x 100,
        /// right of x 500, above y 75 or below y 325), with the shared coordinate compared within
        /// the extension's epsilon.
        /// </summary>
        private static bool IsBypassLeft(Point pnt1, Point pnt2)
        {
            return DoubleExtensions.EqualsWithEpsilon(pnt1.X, pnt2.X) && (pnt1.X < RadiatorRectX) && (pnt2.X < RadiatorRectX);
        }
        
        private static bool IsBypassRight(Point pnt1, Point pnt2)
        {
            return DoubleExtensions.EqualsWithEpsilon(pnt1.X, pnt2.X) && (pnt1.X > 500) && (pnt2.X > 500);
        }
        
        private static bool IsBypassTop(Point pnt1, Point pnt2)
        {
            return DoubleExtensions.EqualsWithEpsilon(pnt1.Y, pnt2.Y) && (pnt1.Y < RadiatorRectY);
        }
        
        private static bool IsBypassBottom(Point pnt1, Point pnt2)
        {
            return DoubleExtensions.EqualsWithEpsilon(pnt1.Y, pnt2.Y) && (pnt1.Y > 325);
        }
        
        /// <summary>
        /// True when each point is above or below the radiator and their heights differ, which
        /// means one end is above and the other below.
        /// </summary>
        private static bool IsBypassTopAndBottom(Point pnt1, Point pnt2)
        {
            return (((pnt1.Y < RadiatorRectY) || (325 < pnt1.Y)) && ((pnt2.Y < RadiatorRectY) || (325 < pnt2.Y))) && !DoubleExtensions.EqualsWithEpsilon(pnt1.Y, pnt2.Y);
        }
        
        /// <summary>
        /// This test runs after the ones above, so with the stub table below it matches a side stub
        /// paired with a stub above the radiator.
        /// </summary>
        private static bool IsBypassTopAndNotBottom(Point pnt1, Point pnt2)
        {
            return (((pnt1.Y < RadiatorRectY) || (pnt2.Y < RadiatorRectY)) && ((pnt1.Y < 325) && (pnt2.Y < 325)));
        }

        private static void GetChokePoints(
            ChokeIds chokeIds, 
            out Point pnt1, 
            out Point pnt2)
        {
            // First* stubs are horizontal, at x 0..100 on the left or x 500..600 on the right.
            // Second* stubs are vertical: the SecondRight ones run from y 325 to 400 below the
            // radiator, and the SecondLeft ones run from y 0 to 75 above it.
            switch (chokeIds)
            {
                case ChokeIds.FirstLeftTop:
                    {
                        pnt1 = new Point(0, RadiatorRectY + ChokeOffsetY);
                        pnt2 = new Point(RadiatorRectX, RadiatorRectY + ChokeOffsetY);

                        break;
                    }
                case ChokeIds.FirstLeftBottom:
                    {
                        pnt1 = new Point(0, RadiatorRectY + RadiatorHeight - ChokeOffsetY);
                        pnt2 = new Point(RadiatorRectX, RadiatorRectY + RadiatorHeight - ChokeOffsetY);

                        break;
                    }
                case ChokeIds.FirstRightTop:
                    {
                        pnt1 = new Point(500, RadiatorRectY + ChokeOffsetY);
                        pnt2 = new Point(BorderWidth, RadiatorRectY + ChokeOffsetY);

                        break;
                    }
                case ChokeIds.FirstRightBottom:
                    {
                        pnt1 = new Point(500, RadiatorRectY + RadiatorHeight - ChokeOffsetY);
                        pnt2 = new Point(BorderWidth, RadiatorRectY + RadiatorHeight - ChokeOffsetY);

                        break;
                    }
                case ChokeIds.SecondRightTop:
                    {
                        pnt1 = new Point(RadiatorRectX + ChokeOffsetX, BorderHeight);
                        pnt2 = new Point(RadiatorRectX + ChokeOffsetX, 325);

                        break;
                    }
                case ChokeIds.SecondRightBottom:
                    {
                        pnt1 = new Point(400 - ChokeOffsetX + ChokeOffsetY * 2, BorderHeight);
                        pnt2 = new Point(400 - ChokeOffsetX + ChokeOffsetY * 2, 325);

                        break;
                    }
                case ChokeIds.SecondLeftTop:
                    {
                        pnt1 = new Point(RadiatorRectX + ChokeOffsetX, RadiatorRectY);
                        pnt2 = new Point(RadiatorRectX + ChokeOffsetX, 0);

                        break;
                    }
                case ChokeIds.SecondLeftBottom:
                    {
                        pnt1 = new Point(400 - ChokeOffsetX + ChokeOffsetY * 2, RadiatorRectY);
                        pnt2 = new Point(400 - ChokeOffsetX + ChokeOffsetY * 2, 0);

                        break;
                    }
                default:
                    // An id without a case gives a zero-length stub at the origin instead of
                    // throwing.
                    pnt1 = pnt2 = new Point();

                    break;
            }
        }
        
        private static void DrawChokes(Pen chokePen, DrawingContext dc, RadiatorFillingConfig radiatorFilling)
        {
            // Every enum value is visited, so any combination of chokes can be drawn. Values that
            // IsPresent rejects add nothing.
            var chokeIdsValues = ((ChokeIds[]) Enum.GetValues(typeof(ChokeIds))).ToList();

            for (int i = 0; i < chokeIdsValues.Count; i++)
            {
                var chokeId = chokeIdsValues[i];

                if (radiatorFilling.IsPresent(chokeId))
                {
                    GetChokePoints(chokeId, out var pnt1, out var pnt2);

                    dc.DrawLine(chokePen, pnt1, pnt2);
                }
            }
        }

        private static void DrawMaevskiTap(Pen chokePen, DrawingContext dc, RadiatorFillingConfig radiatorFilling )
        {
            // The caller's drawMaevskiTap flag and the config's own flag must both be set.
            if (!radiatorFilling.IsPresentMaevskiTap)
            {
                return;
            }

            var topVertex = new Point();

            GetChokePoints(
                radiatorFilling.MaevskiTapSide == MaevskiTapSide.LT
                    ? ChokeIds.FirstLeftTop
                    : ChokeIds.FirstRightTop,
                out var pnt1,
                out var pnt2);

            // The leg stands at the middle of the stub. On the left side pnt1 moves to x 50, and
            // the leg runs from (50,125) up to (50,115).
            if (radiatorFilling.MaevskiTapSide == MaevskiTapSide.LT)
            {
                pnt1.X = pnt2.X / 2;
                topVertex.X = pnt1.X;
                topVertex.Y = pnt1.Y - MaevskiTapLegLineLength;
                dc.DrawLine(chokePen, pnt1, topVertex);
            }
            else
            {
                // Any side other than LT uses the right stub. pnt2 moves from x 600 to x 550, and
                // the leg runs from (550,125) up to (550,115).
                pnt2.X -= (pnt2.X - pnt1.X) / 2;
                topVertex.X = pnt2.X;
                topVertex.Y = pnt2.Y - MaevskiTapLegLineLength;
                dc.DrawLine(chokePen, pnt2, topVertex);
            }

            // The triangle has a 20-unit base from topVertex.X-10 to topVertex.X+10, and its third
            // vertex is 10·√3 ≈ 17.3 units higher (smaller y), which makes it equilateral. On the
            // left side the vertices are (40,115), (60,115) and (50,97.7).
            var leftVertex = new Point(topVertex.X - MaevskiTapLegLineLength, topVertex.Y);
            var rightVertex = new Point(topVertex.X + MaevskiTapLegLineLength, topVertex.Y);
            var downVertex = new Point(
                topVertex.X,
                topVertex.Y - MaevskiTapLegLineLength * Math.Sqrt(3));

            // Draws the half of the stub between the leg and the radiator, so the tap is attached
            // to a pipe even when that choke is not marked present.
            dc.DrawLine(chokePen, pnt1, pnt2);

            var linesSegments = new[]
            {
                new LineSegment(rightVertex, true), new LineSegment(downVertex, true)
            };

            var pathFigure = new PathFigure(leftVertex, linesSegments, true);

            var declarationOfPoint = new PathGeometry(new[] { pathFigure });

            dc.DrawGeometry(BlackBrash, null, declarationOfPoint);
        }
        #endregion
    }
}
