/*
 * Immutable record holding grooming settings; Default enables grooming by max fill segment and
 * uses segment index -1.
 */
namespace Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment
{
    public sealed record GroomingParameters(bool GroomingByMaxFillSegment, int SegmentIndex)
    {
        public static readonly GroomingParameters Default = new GroomingParameters(true, -1);
    }
}
