/*
 * Stores a gap along a section trace as two end points split into X/Y/Z coordinates, plus the gap
 * sizes at each end, with properties marked for the UGO attribute system. Its helpers scale both
 * gap sizes down together when they would fill more than 95% of an available length.
 */
using Prisarix.Acad.Localization;
using Prisarix.Utils.Point3d;
using Prisarix.Extensions;

namespace Prisarix.Acad
{
    [UgoType(125, Text = CadToolwareLocalizationDictionary.ПустойУчасток, Version = 2, IsVisibleInUgoEditor = false)]
    public sealed class SectionTraceGap
    {
        public const int Version = 2;

        public SectionTraceGap()
        {
        }

        public SectionTraceGap(Point3d startPoint, Point3d endPoint, double startGapSize, double endGapSize)
        {
            X1 = startPoint.X; Y1 = startPoint.Y; Z1 = startPoint.Z;
            X2 = endPoint.X; Y2 = endPoint.Y; Z2 = endPoint.Z;
            StartGapSize = startGapSize;
            EndGapSize = endGapSize;
        }

        [UgoProperty]
        public Point3d StartPoint => new(X1, Y1, Z1);

        [UgoProperty]
        public Point3d EndPoint => new(X2, Y2, Z2);

        [UgoProperty]
        public double X1 { get; set; }

        [UgoProperty]
        public double Y1 { get; set; }

        [UgoProperty]
        public double Z1 { get; set; }

        [UgoProperty]
        public double X2 { get; set; }

        [UgoProperty]
        public double Y2 { get; set; }

        [UgoProperty]
        public double Z2 { get; set; }

        [UgoProperty]
        public double StartGapSize { get; set; }

        [UgoProperty]
        public double EndGapSize { get; set; }

        public bool IsEmptyGaps =>
            StartGapSize.IsZero() && EndGapSize.IsZero();

        public double GetProportionalStartGapSize(double maxLength) =>
            GetProportionalGapSize(StartGapSize, StartGapSize + EndGapSize, maxLength);

        public double GetProportionalEndGapSize(double maxLength) =>
            GetProportionalGapSize(EndGapSize, StartGapSize + EndGapSize, maxLength);

        /// <summary>
        /// Leaves a zero gap as it is. Otherwise, if the combined gaps exceed 95% of maxLength, it
        /// scales this gap by the same factor that brings the total to exactly 95%. Example: start
        /// 6, end 4 and maxLength 10 give a total of 10, which is above 9.5, so k = 0.95, start
        /// becomes 5.7 and end becomes 3.8, summing to 9.5.
        /// </summary>
        public static double GetProportionalGapSize(double originGapSize, double allGapSize, double maxLength)
        {
            if (originGapSize.EqualsWithEpsilon(0))
            {
                return originGapSize;
            }
            if (allGapSize > maxLength * 0.95)
            {
                var k = (maxLength * 0.95) / allGapSize;
                return originGapSize * k;
            }
            return originGapSize;
        }
    }
}
