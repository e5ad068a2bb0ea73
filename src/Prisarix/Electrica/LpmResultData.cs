/*
 * Holds the outcome of one illumination calculation and turns it into isolines. OnAddGridPoint
 * records, per rounded-up grid position, whether the point lies inside the area.
 * FillIzolineContourPoints uses that map to mark result points on the edge of the area.
 * GetIsoLinePoints pads those edges with sentinel points of amplitude -1 and finds where a level
 * is crossed between neighbouring points in each column and row by linear interpolation.
 * GetIsoLines chains the crossings into polylines, bridges short gaps, merges touching lines
 * through ConnectLines and closes nearly closed ones. FillIsolines rebuilds Isolines for every
 * configured level.
 */
using Prisarix.Electrica.Calc.LightCalcPM;
using Prisarix.CAE.DotFields;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;
using Resources = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Результаты расчета освещенности
    /// </summary>
    public sealed class LpmResultData : DotFieldResultData
    {
        private readonly ILpmArea _area;
        private readonly LpmSettings _settings;
        /// <summary>
        /// Keys are grid coordinates rounded up with Math.Ceiling, and values tell whether the
        /// point is inside the area. FillIzolineContourPoints looks neighbours up with the same
        /// rounding.
        /// </summary>
        private Dictionary<Point, bool> Points { get; } = new Dictionary<Point, bool>();

        /// <summary>
        /// Accumulates the lines of every GetIsoLines call; only FillIsolines clears it.
        /// </summary>
        public List<Isoline> Isolines { get; } = new List<Isoline>();

        /// <summary>
        /// Result points on the right, left, top or bottom edge, filled by FillIzolineContourPoints
        /// and read only when DrawIsolinesToContour is set. A point sits in at most one list.
        /// </summary>
        private readonly List<AmplitudePoint> _borderXLeftPoints = new();
        private readonly List<AmplitudePoint> _borderXRightPoints = new();
        private readonly List<AmplitudePoint> _borderYTopPoints = new();
        private readonly List<AmplitudePoint> _borderYBotPoints = new();

        public LpmResultData(ILpmArea area, LpmSettings settings)
            : base(settings)
        {
            // The base constructor has already received settings before these checks run.
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
            Guard.ThrowIf.Argument.IsNull(area, nameof(area));
            _area = area;
            _settings = settings;
        }

        /// <inheritdoc />
        public override void Clear()
        {
            base.Clear();
            // Isolines and the border lists are not reset here; FillIsolines and
            // FillIzolineContourPoints rebuild them.
            Points.Clear();
        }

        /// <inheritdoc />
        public override void OnAddGridPoint(double x, double y, bool isInsidePoint)
        {
            // Positions that share a ceiling collide: 12.1 and 12.9 both become 13, and the later
            // call overwrites the inside flag.
            Points[new Point(Math.Ceiling(x), Math.Ceiling(y))] = isInsidePoint;
        }

        /// <summary>
        /// Копирует  данные в  <see cref="ScsLumRoomData"/>
        /// </summary>
        public void CopyToLumRoomData()
        {
            LumRoomData.LpmEMax = EMax;
            LumRoomData.LpmEMin = EMin;
            LumRoomData.LpmEAverage = EAverage;
        }

        private ScsLumRoomData LumRoomData => _area.LumRoomData;

        /// <summary>
        /// Требуемая по нормам освещенность
        /// </summary>
        [PropertyOrder(435),
         Property(Text = Resources.ReqLuxPm, ReadOnly = true, Category = Resources.Result)]
        public double ReqLuxPm => Math.Round(LumRoomData.ReqLuxPm);

        /// <summary>
        /// Максимальная освещенность
        /// </summary>
        [PropertyOrder(440),
         Property(Text = Resources.EMax, ReadOnly = true, Category = Resources.Result)]
        public double EMaxProp => Math.Round(EMax, 2);

        /// <summary>
        /// Минимальная освещенность
        /// </summary>
        [PropertyOrder(450),
         Property(Text = Resources.EMin, ReadOnly = true, Category = Resources.Result)]
        public double EMinProp => Math.Round(EMin, 2);

        /// <summary>
        /// Средняя освещенность
        /// </summary>
        [PropertyOrder(460),
         Property(Text = Resources.EAverage, ReadOnly = true, Category = Resources.Result)]
        public double EAverageProp => Math.Round(EAverage, 2);

        /// <summary>
        /// Average over minimum illumination, for example 300 over 150 gives 2. A minimum of zero
        /// within epsilon gives 0 instead of a division by zero.
        /// </summary>
        private double EavgToEmin => EMin.EqualsWithEpsilon(0) ? 0 : EAverage / EMin;

        [PropertyOrder(470),
         Property(Text = Resources.EavgToEminProp, ReadOnly = true, Category = Resources.Result)]
        public double EavgToEminProp => Math.Round(EavgToEmin, 2);

        /// <summary>
        /// количество светильников
        /// </summary>
        [PropertyAttribute(Text = Resources.LightningCount, ReadOnly = true, Category = Resources.Result)]
        public int LightningsCount { get; set; }

        /// <summary>
        /// Светильники в помещении
        /// </summary>
        public string Lightings
        {
            // Reads and writes pass straight to the room data of the area, so this object keeps no
            // copy.
            get => LumRoomData.Lightnings;
            set => LumRoomData.Lightnings = value;
        }

        /// <summary>
        /// Returns the unordered points where the level is crossed, first along columns and then
        /// along rows; GetIsoLines puts them in order.
        /// </summary>
        private List<Point> GetIsoLinePoints(double amplitude, IDotFieldSettings settings)
        {
            var resultPoints = new List<Point>();
            var amplitudeRows = new Dictionary<double, List<AmplitudePoint>>();
            // ToList gives a copy, so sentinels inserted below never reach ResultPoints. An empty
            // result set throws at the first index below.
            var amplitudePoints = GetAmplitudePoints(); ;

            if (_settings.DrawIsolinesToContour)
            {
                // A sentinel of -1 is below any level above -1. Against a neighbouring point whose
                // amplitude exceeds the level, it therefore yields a crossing. One sentinel goes
                // before the first point and one after the last, at the same positions.
                amplitudePoints.Insert(0, new AmplitudePoint(amplitudePoints[0].Point, -1));
                amplitudePoints.Add(new AmplitudePoint(amplitudePoints[^1].Point, -1));

                // Right and bottom border points get a sentinel after them, left and top ones
                // before them, offset one unit on X or Y. The extra i++ steps over the inserted
                // point so the loop continues with the next original point.
                for (var i = 0; i < amplitudePoints.Count; i++)
                {
                    var amplitudePoint = amplitudePoints[i];

                    Guard.ThrowIf.Variable.IsNull(amplitudePoint);

                    if (_borderXRightPoints.Contains(amplitudePoint))
                    {
                        amplitudePoints.Insert(i + 1, new AmplitudePoint(new Prisarix.Utils.Point3d.Point3d(amplitudePoint.Point.X - 1, amplitudePoint.Point.Y, 0), -1));
                        i++;
                    }
                    else if (_borderXLeftPoints.Contains(amplitudePoint))
                    {
                        amplitudePoints.Insert(i, new AmplitudePoint(new Prisarix.Utils.Point3d.Point3d(amplitudePoint.Point.X - 1, amplitudePoint.Point.Y, 0), -1));
                        i++;
                    }
                    else if (_borderYTopPoints.Contains(amplitudePoint))
                    {
                        amplitudePoints.Insert(i, new AmplitudePoint(new Prisarix.Utils.Point3d.Point3d(amplitudePoint.Point.X, amplitudePoint.Point.Y - 1, 0), -1));
                        i++;
                    }
                    else if (_borderYBotPoints.Contains(amplitudePoint))
                    {
                        amplitudePoints.Insert(i + 1, new AmplitudePoint(new Prisarix.Utils.Point3d.Point3d(amplitudePoint.Point.X, amplitudePoint.Point.Y + 1, 0), -1));
                        i++;
                    }
                }
            }

            // Holds the X of the current column despite its name. Consecutive points with equal X
            // form a column and are compared pairwise along Y.
            var previousY = amplitudePoints[0].Point.X;
            for (var i = 1; i < amplitudePoints.Count; i++)
            {
                var amplitudePoint = amplitudePoints[i];

                // Points are also grouped by exact Y for the row pass, keeping list order within
                // each row; the entry at index 0 is not grouped.
                if (!amplitudeRows.ContainsKey(amplitudePoint.Point.Y))
                {
                    amplitudeRows[amplitudePoint.Point.Y] = new List<AmplitudePoint>();
                }
                amplitudeRows[amplitudePoint.Point.Y].Add(amplitudePoint);

                if (!amplitudePoint.Point.X.EqualsWithEpsilon(previousY))
                {
                    previousY = amplitudePoint.Point.X;
                }
                else
                {
                    var amplitudePointPrevious = amplitudePoints[i - 1];

                    // A crossing needs neighbours at most one rounded-up step apart and amplitudes
                    // strictly on both sides of the level. A point exactly at the level yields
                    // none.
                    if (Math.Abs(amplitudePointPrevious.Point.Y - amplitudePoint.Point.Y) <= Math.Ceiling(settings.StepY)
                        && (amplitudePointPrevious.Amplitude > amplitude && amplitudePoint.Amplitude < amplitude
                         || amplitudePointPrevious.Amplitude < amplitude && amplitudePoint.Amplitude > amplitude))
                    {
                        double resultY;
                        // When one side is a sentinel, the crossing is placed at the current
                        // point's Y rather than interpolated toward -1.
                        if (Math.Min(amplitudePoint.Amplitude, amplitudePointPrevious.Amplitude).EqualsWithEpsilon(-1))
                        {
                            resultY = amplitudePoint.Point.Y;
                        }
                        else
                        {
                            // Interpolates over one StepY, not the real distance. Previous Y 0
                            // with 200 lux, current 400 lux, level 300 and StepY 50 give 0 +
                            // 100/200·50 = 25.
                            resultY = amplitudePointPrevious.Point.Y + ((amplitude - amplitudePointPrevious.Amplitude) / (amplitudePoint.Amplitude - amplitudePointPrevious.Amplitude) * settings.StepY);
                        }

                        resultPoints.Add(new Point(previousY, resultY));
                    }
                }
            }

            // Row pass: the same test and interpolation along X for consecutive points of each Y
            // row, using StepX as neighbour distance and step length.
            foreach (var keyValuePair in amplitudeRows)
            {
                for (var i = 1; i < keyValuePair.Value.Count; i++)
                {
                    var amplitudePoint = keyValuePair.Value[i];
                    var amplitudePointPrevious = keyValuePair.Value[i - 1];

                    if (amplitudePointPrevious.Amplitude > amplitude && amplitudePoint.Amplitude < amplitude
                     || amplitudePointPrevious.Amplitude < amplitude && amplitudePoint.Amplitude > amplitude)
                    {
                        if (Math.Abs(amplitudePointPrevious.Point.X - amplitudePoint.Point.X) <= Math.Ceiling(settings.StepX))
                        {
                            double resultX;
                            if (Math.Min(amplitudePoint.Amplitude, amplitudePointPrevious.Amplitude).EqualsWithEpsilon(-1))
                            {
                                resultX = amplitudePoint.Point.X;
                            }
                            else
                            {
                                resultX = amplitudePointPrevious.Point.X + ((amplitude - amplitudePointPrevious.Amplitude) / (amplitudePoint.Amplitude - amplitudePointPrevious.Amplitude) * settings.StepX);
                            }

                            resultPoints.Add(new Point(resultX, amplitudePoint.Point.Y));
                        }
                    }
                }
            }

            return resultPoints;
        }

        /// <summary>
        /// The copy keeps the stored order, which the column pass depends on to find neighbours.
        /// </summary>
        private List<AmplitudePoint> GetAmplitudePoints()
        {
            return ResultPoints.ToList();
        }

        /// <summary>
        /// Merges isolines that share an end point until a full scan finds no merge, and reports
        /// whether any merge happened, which drives the repeat loop in GetIsoLines. Each case
        /// reverses lines as needed so that firstLine ends where secondLine starts before Merge.
        /// The merged secondLine is then removed.
        /// </summary>
        private bool ConnectLines(IList<Isoline> isolines)
        {
            var isConnected = false;
            var isChange = true;
            while (isChange)
            {
                isChange = false;

                for (var i = 0; i < isolines.Count; i++)
                {
                    // After a merge the list has changed, so the scan restarts from the first line
                    // once the current inner pass ends.
                    if (isChange)
                    {
                        break;
                    }
                    var firstLine = isolines[i];
                    for (var j = 0; j < isolines.Count; j++)
                    {
                        var secondLine = isolines[j];
                        if (!ReferenceEquals(firstLine, secondLine))
                        {
                            // When one line contains the other, the shorter is dropped, or
                            // firstLine on equal length. This removal alone does not count as a
                            // change.
                            if (Isoline.IsolineContains(firstLine, secondLine))
                            {
                                isolines.Remove(firstLine.Length > secondLine.Length ? secondLine : firstLine);
                            }
                            else if (firstLine[0] == secondLine[0])
                            {
                                firstLine.Reverse();
                                firstLine.Merge(secondLine);
                                isolines.Remove(secondLine);
                                isChange = true;
                                isConnected = true;
                            }
                            else if (firstLine[^1] == secondLine[0])
                            {
                                firstLine.Merge(secondLine);
                                isolines.Remove(secondLine);
                                isChange = true;
                                isConnected = true;
                            }
                            else if (firstLine[^1] == secondLine[^1])
                            {
                                secondLine.Reverse();
                                firstLine.Merge(secondLine);
                                isolines.Remove(secondLine);
                                isChange = true;
                                isConnected = true;
                            }
                            else if (firstLine[0] == secondLine[^1])
                            {
                                firstLine.Reverse();
                                secondLine.Reverse();
                                firstLine.Merge(secondLine);
                                isolines.Remove(secondLine);
                                isChange = true;
                                isConnected = true;
                            }
                        }
                    }
                }

            }
            return isConnected;
        }

        public List<Isoline> GetIsoLines(IlluminationItem illuminationItem)
        {
            // With no crossings the single empty line is returned without being added to Isolines.
            Guard.ThrowIf.Argument.IsNull(illuminationItem, nameof(illuminationItem));

            var isolines = new List<Isoline>();

            var isolinePoints = GetIsoLinePoints(illuminationItem.Illumination, _settings);
            var line = new Isoline(illuminationItem.Illumination, illuminationItem.IlluminationColor);

            isolines.Add(line);

            if (isolinePoints.Count == 0)
            {
                return isolines;
            }

            // isolinePo is the tip of the line being grown. It starts at the first crossing, which
            // is still in the list.
            var isolinePo = isolinePoints[0];
            Point lastPoint = isolinePoints[0];

            // Each pass removes exactly one point, so the loop ends after as many passes as there
            // were crossings.
            while (isolinePoints.Count > 0)
            {
                var isFound = false;
                var points = new List<Point>();

                for (var i = 0; i < isolinePoints.Count; i++)
                {
                    lastPoint = isolinePoints[i];
                    if (Isoline.IsNear(lastPoint, isolinePo, _settings))
                    {
                        points.Add(lastPoint);
                        isFound = true;
                    }
                }

                // No remaining point is near the tip, so a new line starts at lastPoint, which
                // after the scan is the last point left in the list.
                if (!isFound)
                {
                    isolinePo = lastPoint;
                    isolinePoints.Remove(lastPoint);
                    line = new Isoline(illuminationItem.Illumination, illuminationItem.IlluminationColor);
                    isolines.Add(line);
                    line.AddPoint(lastPoint);
                    continue;
                }

                // The near point closest to the tip is appended, so each line grows greedily by
                // nearest neighbour.
                var minPoint = points[0];
                var difference = (minPoint - isolinePo).Length;
                foreach (var point in points)
                {
                    var difference1 = (point - isolinePo).Length;
                    if (difference1 < difference)
                    {
                        difference = (point - isolinePo).Length;
                        minPoint = point;
                    }
                }

                isolinePoints.Remove(minPoint);
                line.AddPoint(minPoint);
                isolinePo = minPoint;
            }

            for (var i = 0; i < isolines.Count; i++)
            {
                var isoline = isolines[i];
                if(isoline.Length == 0)
                {
                    isolines.Remove(isoline);
                }
            }

            // Bridging and merging repeat while ConnectLines still joins something.
            do
            {
                // Each line offers its first and last point as candidates; a single-point line
                // offers the same point twice.
                var pointsFirstAndLast = new List<Point>();
                foreach (var isoline in isolines)
                {
                    pointsFirstAndLast.Add(isoline[0]);
                    pointsFirstAndLast.Add(isoline[^1]);
                }
                for (var i = 0; i < pointsFirstAndLast.Count; i++)
                {
                    var point0 = pointsFirstAndLast[i];

                    // Searches the nearest other end at non-zero distance, using the first
                    // candidate as the starting guess.
                    var point1 = pointsFirstAndLast[0];
                    var lenght = (point0 - point1).Length;
                    foreach (var point in pointsFirstAndLast)
                    {
                        var difference = (point - point0).Length;
                        if (!difference.EqualsWithEpsilon(0) && difference < lenght)
                        {
                            point1 = point;
                            lenght = difference;
                        }
                    }

                    // Ends farther apart than 1.5 cell diagonals are not bridged. With StepX and
                    // StepY 50 the diagonal is about 70.7 and the limit about 106.1.
                    if (point1 == point0 || lenght > 1.5 * new Vector(_settings.StepX, _settings.StepY).Length )
                    {
                        continue;
                    }
                    // The matched ends leave the candidate list, and a two-point line joins them
                    // for ConnectLines to merge.
                    pointsFirstAndLast.Remove(point1);
                    pointsFirstAndLast.Remove(point0);
                    line = new Isoline(illuminationItem.Illumination, illuminationItem.IlluminationColor);

                    line.AddPoint(point1);
                    line.AddPoint(point0);
                    isolines.Add(line);
                }
            }
            while (ConnectLines(isolines));

            foreach (var isoline in isolines)
            {
                // A line whose ends are closer than 1.5 cell diagonals is closed by repeating its
                // first point at the end.
                if (new Vector(isoline[0].X - isoline[^1].X, isoline[0].Y - isoline[^1].Y).Length < 1.5 * new Vector(_settings.StepX, _settings.StepY).Length)
                {
                    isoline.AddPoint(isoline[0]);
                }
            }

            Isolines.AddRange(isolines);

            return isolines;
        }

        /// <summary>
        /// Sorts result points on the edge of the area into the four border lists that
        /// GetIsoLinePoints reads. It needs the grid points from OnAddGridPoint first.
        /// </summary>
        public void FillIzolineContourPoints()
        {
            if (_settings.DrawIsolinesToContour == true)
            {
                _borderXLeftPoints.Clear();
                _borderXRightPoints.Clear();
                _borderYTopPoints.Clear();
                _borderYBotPoints.Clear();

                foreach (var amplitudePoint in ResultPoints)
                {
                    var isRightBorder = true;
                    var isLeftBorder = true;
                    var isTopBorder = true;
                    var isBotBorder = true;
                    // A side is a border unless the neighbour one step away exists in Points and
                    // is inside, looked up with the same rounding as OnAddGridPoint. The single &
                    // still gives false for a missing key, because TryGetValue then sets the flag
                    // to false.
                    var leftPoint = new Point(Math.Ceiling(amplitudePoint.Point.X - _settings.StepX), Math.Ceiling(amplitudePoint.Point.Y));
                    if (Points.TryGetValue(leftPoint, out var isLeftInsidePoint) & isLeftInsidePoint)
                    {
                        isLeftBorder = false;
                    }
                    var rightPoint = new Point(Math.Ceiling(amplitudePoint.Point.X + _settings.StepX), Math.Ceiling(amplitudePoint.Point.Y));
                    if (Points.TryGetValue(rightPoint, out var isRightInsidePoint) & isRightInsidePoint)
                    {
                        isRightBorder = false;
                    }

                    var topPoint = new Point(Math.Ceiling(amplitudePoint.Point.X), Math.Ceiling(amplitudePoint.Point.Y - _settings.StepY));
                    if (Points.TryGetValue(topPoint, out var isTopInsidePoint) & isTopInsidePoint)
                    {
                        isTopBorder = false;
                    }
                    var bottomPoint = new Point(Math.Ceiling(amplitudePoint.Point.X), Math.Ceiling(amplitudePoint.Point.Y + _settings.StepY));
                    if (Points.TryGetValue(bottomPoint, out var isBotInsidePoint) & isBotInsidePoint)
                    {
                        isBotBorder = false;
                    }

                    // Each point goes into one list by priority right, left, top, bottom. A point
                    // missing both its right and top neighbours is stored as a right border only,
                    // and interior points go nowhere.
                    if (isRightBorder)
                    {
                        _borderXRightPoints.Add(amplitudePoint);
                    }
                    else if (isLeftBorder)
                    {
                        _borderXLeftPoints.Add(amplitudePoint);

                    }
                    else if (isTopBorder)
                    {
                        _borderYTopPoints.Add(amplitudePoint);
                    }
                    else if (isBotBorder)
                    {
                        _borderYBotPoints.Add(amplitudePoint);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds Isolines from scratch for every configured level. Border lists are refreshed
        /// first when lines must reach the contour.
        /// </summary>
        public void FillIsolines()
        {
            Isolines.Clear();
            if (_settings.DrawIsolinesToContour == true)
            {
                FillIzolineContourPoints();
            }

            foreach (var item in _settings.IsolinesSettings.Items)
            {
                GetIsoLines(item);
            }

            // Lines of two points or fewer, such as unmerged bridges, are removed. i-- keeps the
            // index on the item that moved into the removed slot.
            for (var i = 0; i < Isolines.Count; i++)
            {
                var item = Isolines[i];
                if (item.Length <= 2)
                {
                    Isolines.Remove(item);
                    i--;
                }
            }
        }
    }
}
