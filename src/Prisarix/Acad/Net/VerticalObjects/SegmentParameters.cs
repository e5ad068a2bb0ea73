/*
 * Immutable segment heights plus a Z shift; both end-continuation flags default to true.
 */
namespace Prisarix.Acad.Net.VerticalObjects
{
    public sealed record SegmentParameters(double UpHeight, double DownHeight, double CenterHeight, double ShiftZ)
    {
        public bool IsDownEndContinuedBySameCanal { get; init; } = true;
        public bool IsUpEndContinuedBySameCanal { get; init; } = true;
    }
}
