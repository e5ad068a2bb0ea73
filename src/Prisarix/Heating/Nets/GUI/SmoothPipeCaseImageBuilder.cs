/*
 * Draws a schematic of a smooth-pipe register as a WPF vector image: a serpentine of wide
 * horizontal pipes joined by thin corner pipes, with dimension marks and an optional bypass.
 * GetImage sizes the canvas from the pipe count, sets the shared MarginY and then calls
 * DrawSegment for every pipe. GetSegmentType decides which pieces each row gets, so no more than
 * seven pipe rows are drawn and longer registers are shortened with a dotted row. Every drawing
 * helper places its shapes from MarginY and the row index, so MarginY must be set before any of
 * them runs.
 */
namespace Prisarix.Heating.Nets.GUI
{
    using Prisarix.Heating.Nets.Radiators;
    using Prisarix.Kit.ImageContainer;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;

    internal static class SmoothPipeCaseImageBuilder
    {
        private static readonly Brush Brush = new SolidColorBrush(Colors.Black);
        private static readonly Pen BigPipePen = new Pen(Brush, 1);
        private static readonly Pen DesignationPen = new Pen(Brush, 0.5);

        private const int BorderWidth = 600;
        private const int BorderHeight = 550;

        private const int MarginX = 5;
        /// <summary>
        /// A mutable static. GetImage writes it for each image, and every drawing helper reads it
        /// as the top offset of row 1.
        /// </summary>
        private static int MarginY;
        private const int SegmentHeigth = 60;

        /// <summary>
        /// Row kinds chosen by GetSegmentType. Ignore rows are elided pipes and draw nothing.
        /// </summary>
        private enum SegmentType
        {
            Initial,
            Even,
            Odd,
            FinalEven,
            FinalOdd,
            Multiple,
            Ignore
        }

        private const int SmallPipeDiameter = 10;
        private const int SmallPipeLength = 60;

        private const int BigPipeDiameter = 30;
        private const int BigPipeLength = 300;

        private const int BypassDiameter = 8;
        private const int ChokesLength = 100;

        /// <summary>
        /// With seven or more pipes, row 6 becomes the dotted placeholder and row 7 shows the last
        /// pipe.
        /// </summary>
        private const int SkipSegmentIndex = 6;
        private const int MaxSegmentCount = 7;
        private const int SkipRadius = 3;

        private const int DesignationLineLength = 45;
        private const int DesignationArrowOffset = 8;

        /// <summary>
        /// This is the x of the left corner pipes. Straight pipes drawn with a choke start at
        /// MarginX instead and span ChokesLength + SmallPipeLength = 160, so they reach the same
        /// end x of 165.
        /// </summary>
        private const int XOffsetWithChokes = 105;

        public static IImageSource GetImage(SmoothPipesCase register)
        {
            var drawingGroup = new DrawingGroup();

            using (var dc = drawingGroup.Open())
            {
                // A null register still yields an image, but an empty one without even the
                // background.
                if (register == null)
                {
                    return new ImageContainer(new DrawingImage(drawingGroup));
                }

                // The canvas height leaves room for two spare rows. Three pipes give min(550,
                // 5·60) = 300; seven or more give 9·60 = 540.
                var visiblePipesCount = Math.Min(MaxSegmentCount, register.PipesCount);
                var borderHeigth = Math.Min(BorderHeight, (visiblePipesCount + 2) * SegmentHeigth);


                dc.DrawRectangle(
                    new SolidColorBrush(Colors.White),
                    null,
                    new Rect(0, 0, BorderWidth, borderHeigth));


                if (register.PipesCount > 0)
                {
                    // An odd count ends with an extra return row drawn by the FinalOdd case, so
                    // one more row is reserved when centring.
                    if (register.PipesCount % 2 == 1)
                    {
                        visiblePipesCount++;
                    }

                    // Centres the rows vertically and then shifts them down by 22. For 3 pipes
                    // this gives (300 - 4·60)/2 + 22 = 52; for 4 pipes, (360 - 4·60)/2 + 22 = 82.
                    MarginY = ((borderHeigth - visiblePipesCount * SegmentHeigth) / 2) + 22;

                    // Every real pipe index is visited. GetSegmentType maps the surplus indexes to
                    // Ignore, and DrawSegment clamps the last one to row 7.
                    for (int hc = 1; hc <= register.PipesCount; hc++)
                    {
                        DrawSegment(dc, hc, register.PipesCount);
                    }

                    if (register.IsPresentBypass)
                    {
                        DrawBypass(dc, borderHeigth);
                    }

                    DrawDesignations(dc);
                }

            }

            return new ImageContainer(new DrawingImage(drawingGroup));
        }

        private static void DrawSegment(DrawingContext dc, int realSegmentIndex, int totalCount)
        {
            // For 10 pipes the last index maps to row 7, directly below the dotted row 6.
            var segmentIndex = Math.Min(MaxSegmentCount, realSegmentIndex);

            switch (GetSegmentType(realSegmentIndex, totalCount))
            {
                case SegmentType.Initial:
                    DrawLeftStraightSmallPipe(dc, segmentIndex, true);
                    DrawMainPipe(dc, segmentIndex);
                    DrawRightOddCorner(dc, segmentIndex);

                    break;
                case SegmentType.Even:
                    DrawLeftEvenCorner(dc, segmentIndex);
                    DrawMainPipe(dc, segmentIndex);
                    DrawRightEvenCorner(dc, segmentIndex);

                    break;
                case SegmentType.Odd:
                    DrawLeftOddCorner(dc, segmentIndex);
                    DrawMainPipe(dc, segmentIndex);
                    DrawRightOddCorner(dc, segmentIndex);

                    break;
                case SegmentType.Multiple:
                    DrawMultipleSegments(dc, segmentIndex);
                    break;
                case SegmentType.FinalOdd:
                    // A single pipe is both the first and the last row, so it starts with a
                    // straight inlet that includes the choke instead of a corner.
                    if (segmentIndex == 1)
                    {
                        DrawLeftStraightSmallPipe(dc, segmentIndex, true);
                    }
                    else
                    {
                        DrawLeftOddCorner(dc, segmentIndex);
                    }

                    DrawMainPipe(dc, segmentIndex);
                    DrawRightOddCorner(dc, segmentIndex);
                    // The odd final row leaves on the right going down, so an extra thin row
                    // beneath it carries the flow back to the left. That row has a straight pipe
                    // with choke, a thin run under the main pipe and a right corner coming from
                    // above.
                    DrawLeftStraightSmallPipe(dc, segmentIndex + 1, true);
                    DrawMiddleSmall(dc, segmentIndex + 1);
                    DrawRightEvenCorner(dc, segmentIndex + 1);

                    break;
                case SegmentType.FinalEven:
                    DrawLeftStraightSmallPipe(dc, segmentIndex, true);
                    DrawMainPipe(dc, segmentIndex);
                    DrawRightEvenCorner(dc, segmentIndex);

                    break;
                case SegmentType.Ignore:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The order of checks matters: the last pipe is tested before the index limits, so it is
        /// never ignored. Traces: 3 pipes give Initial, Even, FinalOdd. 6 pipes give Initial, Even,
        /// Odd, Even, Odd, FinalEven. 10 pipes give Initial, Even, Odd, Even, Odd, Multiple,
        /// Ignore, Ignore, Ignore, FinalEven.
        /// </summary>
        private static SegmentType GetSegmentType(int index, int totalCount)
        {
            if (index == 1 && totalCount != 1)
            {
                return SegmentType.Initial;
            }

            if (index == totalCount)
            {
                return index % 2 != 0
                    ? SegmentType.FinalOdd
                    : SegmentType.FinalEven;
            }

            if (index < SkipSegmentIndex)
            {
                return index % 2 != 0
                    ? SegmentType.Odd
                    : SegmentType.Even;
            }

            if ((totalCount >= MaxSegmentCount) && (index == SkipSegmentIndex))
            {
                return SegmentType.Multiple;
            }

            return SegmentType.Ignore;
        }

        private static void DrawMainPipe(DrawingContext dc, int segmentIndex)
        {
            // The row top is MarginY + (row-1)·60. The main pipe occupies y top+15..top+45 and x
            // 165..465.
            var y = (BigPipeDiameter / 2) + MarginY + ((segmentIndex - 1) * SegmentHeigth);
            var x = XOffsetWithChokes + SmallPipeLength;

            dc.DrawRectangle(
                null,
                BigPipePen,
                new Rect(x, y, BigPipeLength, BigPipeDiameter));
        }

        private static void DrawLeftStraightSmallPipe(DrawingContext dc, int segmentIndex, bool includeChoke = false)
        {
            // Thin pipes are centred on the main pipe's axis, from y top+25 to top+35 around the
            // centre line at top+30.
            var y = BigPipeDiameter - (SmallPipeDiameter / 2) + MarginY + ((segmentIndex - 1) * SegmentHeigth);
            var x = includeChoke ? MarginX : XOffsetWithChokes;

            dc.DrawRectangle(
                Brush,
                BigPipePen,
                new Rect(x, y, includeChoke ? ChokesLength + SmallPipeLength : SmallPipeLength, SmallPipeDiameter));
        }

        private static void DrawRightStraightSmallPipe(DrawingContext dc, int segmentIndex)
        {
            var y = BigPipeDiameter - (SmallPipeDiameter / 2) + MarginY + ((segmentIndex - 1) * SegmentHeigth);
            var x = XOffsetWithChokes + SmallPipeLength + BigPipeLength;

            dc.DrawRectangle(
                Brush,
                BigPipePen,
                new Rect(x, y, SmallPipeLength, SmallPipeDiameter));
        }

        private static void DrawRightOddCorner(DrawingContext dc, int segmentIndex)
        {
            var y = MarginY + ((segmentIndex - 1) * SegmentHeigth) + BigPipeDiameter - (SmallPipeDiameter / 2);
            // Right corners share x 515..525, the far end of the right straight pipe. The odd
            // corner runs from top+25 down 35 units to the next row's top. The even corner runs
            // from this row's top down to top+35, so the two meet and link rows 1→2, 3→4 and so
            // on.
            var x = XOffsetWithChokes + (2 * SmallPipeLength) + BigPipeLength - SmallPipeDiameter;

            dc.DrawRectangle(
                Brush,
                BigPipePen,
                new Rect(x, y, SmallPipeDiameter, BigPipeDiameter + (SmallPipeDiameter / 2)));

            DrawRightStraightSmallPipe(dc, segmentIndex);
        }

        private static void DrawRightEvenCorner(DrawingContext dc, int segmentIndex)
        {
            var y = MarginY + ((segmentIndex - 1) * SegmentHeigth);
            var x = XOffsetWithChokes + (2 * SmallPipeLength) + BigPipeLength - SmallPipeDiameter;

            dc.DrawRectangle(
                Brush,
                BigPipePen,
                new Rect(x, y, SmallPipeDiameter, BigPipeDiameter + (SmallPipeDiameter / 2)));

            DrawRightStraightSmallPipe(dc, segmentIndex);
        }

        private static void DrawLeftOddCorner(DrawingContext dc, int segmentIndex)
        {
            // These mirror the right corners at x 105..115. The odd corner comes down from the row
            // above, and the even corner drops into the row below, so rows 2→3 and 4→5 are linked
            // on the left.
            var y = MarginY + ((segmentIndex - 1) * SegmentHeigth);
            var x = XOffsetWithChokes;

            dc.DrawRectangle(
                Brush,
                BigPipePen,
                new Rect(x, y, SmallPipeDiameter, BigPipeDiameter + (SmallPipeDiameter / 2)));

            DrawLeftStraightSmallPipe(dc, segmentIndex);
        }

        private static void DrawLeftEvenCorner(DrawingContext dc, int segmentIndex)
        {
            var y = MarginY + ((segmentIndex - 1) * SegmentHeigth) + BigPipeDiameter - (SmallPipeDiameter / 2);
            var x = XOffsetWithChokes;

            dc.DrawRectangle(
                Brush,
                BigPipePen,
                new Rect(x, y, SmallPipeDiameter, BigPipeDiameter + (SmallPipeDiameter / 2)));

            DrawLeftStraightSmallPipe(dc, segmentIndex);
        }

        private static void DrawMiddleSmall(DrawingContext dc, int segmentIndex)
        {
            var y = BigPipeDiameter - (SmallPipeDiameter / 2) + MarginY + ((segmentIndex - 1) * SegmentHeigth);
            // A thin run along the main pipe's full length, used only for the return row of an odd
            // register.
            var x = XOffsetWithChokes + SmallPipeLength;

            dc.DrawRectangle(Brush, BigPipePen, new Rect(x, y, BigPipeLength, SmallPipeDiameter));
        }

        private static void DrawMultipleSegments(DrawingContext dc, int segmentIndex)
        {
            // Three dots at x 300, at the top, middle (top+30) and bottom of the row, stand for
            // the pipes that are not drawn.
            dc.DrawEllipse(
                Brush,
                BigPipePen,
                new Point(300, MarginY + ((segmentIndex - 1) * SegmentHeigth) + SkipRadius),
                SkipRadius,
                SkipRadius);

            dc.DrawEllipse(
                Brush,
                BigPipePen,
                new Point(300, MarginY + BigPipeDiameter + ((segmentIndex - 1) * SegmentHeigth)),
                SkipRadius,
                SkipRadius);

            dc.DrawEllipse(
                Brush,
                BigPipePen,
                new Point(300, MarginY + SegmentHeigth + ((segmentIndex - 1) * SegmentHeigth) - SkipRadius),
                SkipRadius,
                SkipRadius);
        }

        private static void DrawBypass(DrawingContext dc, int borderHeight)
        {
            // The bypass is a vertical bar at x 55, in the middle of the choke stretch, starting
            // at row 1's axis. Its length, borderHeight - 2·MarginY - 60 + 45, reaches the last
            // drawn row's axis. For 3 pipes it runs y 82..263, against the return row's axis at
            // 262; for 4 pipes it runs y 112..293, against row 4's axis at 292.
            var x = MarginX + (ChokesLength / 2);
            var y = MarginY + BigPipeDiameter;

            dc.DrawRectangle(
                Brush,
                BigPipePen,
                new Rect(x, y, BypassDiameter, borderHeight - (2 * MarginY) - SegmentHeigth + DesignationLineLength));
        }

        private static void DrawDesignations(DrawingContext dc)
        {
            // All marks are measured from row 1's axis. The horizontal dimension lines sit 37
            // units above it (45 up, then 8 back down).
            var y = BigPipeDiameter + MarginY;

            var leftX = XOffsetWithChokes + SmallPipeLength;
            var rightX = leftX + BigPipeLength;
            var upY = y - DesignationLineLength;

            dc.DrawLine(DesignationPen, new Point(leftX, y), new Point(leftX, upY));
            dc.DrawLine(DesignationPen, new Point(rightX, y), new Point(rightX, upY));

            // The L dimension runs over the main pipe from x 165 to x 465, with two-stroke
            // arrowheads pointing outward at each end.
            dc.DrawLine(DesignationPen, new Point(leftX, upY + DesignationArrowOffset), new Point(rightX, upY + DesignationArrowOffset));

            dc.DrawLine(DesignationPen, new Point(leftX, upY + DesignationArrowOffset), new Point(leftX + DesignationArrowOffset, upY));
            dc.DrawLine(
                DesignationPen,
                new Point(leftX, upY + DesignationArrowOffset),
                new Point(leftX + DesignationArrowOffset, upY + (2 * DesignationArrowOffset)));

            dc.DrawLine(DesignationPen, new Point(rightX, upY + DesignationArrowOffset), new Point(rightX - DesignationArrowOffset, upY));
            dc.DrawLine(
                DesignationPen,
                new Point(rightX, upY + DesignationArrowOffset),
                new Point(rightX - DesignationArrowOffset, upY + (2 * DesignationArrowOffset)));

            // The GOST typeface at size 24 is requested by name. The label starts at the line's
            // midpoint, 24 units above the top of the extension lines.
            var mainDistance = new FormattedText(
                "L",
                CultureInfo.GetCultureInfo("en-us"),
                FlowDirection.LeftToRight,
                new Typeface("GOST"),
                24,
                Brushes.Black);

            dc.DrawText(mainDistance, new Point((leftX + rightX) / 2, upY - 24));

            // The L1 dimension spans the right straight pipe from x 465 to x 525 and reuses the
            // extension line at x 465.
            var rightX2 = rightX + SmallPipeLength;

            dc.DrawLine(DesignationPen, new Point(rightX2, y), new Point(rightX2, upY));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX, upY + DesignationArrowOffset),
                new Point(rightX2, upY + DesignationArrowOffset));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX, upY + DesignationArrowOffset),
                new Point(rightX + DesignationArrowOffset, upY));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX, upY + DesignationArrowOffset),
                new Point(rightX + DesignationArrowOffset, upY + (2 * DesignationArrowOffset)));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX2, upY + DesignationArrowOffset),
                new Point(rightX2 - DesignationArrowOffset, upY));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX2, upY + DesignationArrowOffset),
                new Point(rightX2 - DesignationArrowOffset, upY + (2 * DesignationArrowOffset)));

            var additionalDistance = new FormattedText(
                "L1",
                CultureInfo.GetCultureInfo("en-us"),
                FlowDirection.LeftToRight,
                new Typeface("GOST"),
                24,
                Brushes.Black);

            dc.DrawText(
                additionalDistance,
                new Point(rightX + 15, upY - 24));

            // The D dimension is measured vertically between row 1's axis and row 2's axis, 60
            // units apart, on a line at x 562, with extension lines out to x 570.
            var rightX3 = rightX2 + DesignationLineLength;
            var leftY = y + SegmentHeigth;

            dc.DrawLine(DesignationPen, new Point(rightX2, y), new Point(rightX3, y));
            dc.DrawLine(DesignationPen, new Point(rightX2, leftY), new Point(rightX3, leftY));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX3 - DesignationArrowOffset, y),
                new Point(rightX3 - DesignationArrowOffset, leftY));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX3 - DesignationArrowOffset, y),
                new Point(rightX3, y + DesignationArrowOffset));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX3 - DesignationArrowOffset, y),
                new Point(rightX3 - (2 * DesignationArrowOffset), y + DesignationArrowOffset));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX3 - DesignationArrowOffset, leftY),
                new Point(rightX3, leftY - DesignationArrowOffset));

            dc.DrawLine(
                DesignationPen,
                new Point(rightX3 - DesignationArrowOffset, leftY),
                new Point(rightX3 - (2 * DesignationArrowOffset), leftY - DesignationArrowOffset));

            var diameterSign = new FormattedText(
                "D",
                CultureInfo.GetCultureInfo("en-us"),
                FlowDirection.LeftToRight,
                new Typeface("GOST"),
                24,
                Brushes.Black);

            // The label sits right of the dimension line, 14 units below row 1's axis.
            dc.DrawText(
                diameterSign,
                new Point(rightX3, y + 14));
        }
    }
}
