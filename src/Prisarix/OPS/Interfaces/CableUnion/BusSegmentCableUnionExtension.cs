/*
 * Builds a segment's cable marking from the socket marking, a dot and the segment index, so K1 and
 * 3 give K1.3. With a cable union, that candidate is passed to TryAutoMarking and the union's
 * AutoMarkingName is returned.
 */
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Interfaces.CableUnion
{
    public static class BusSegmentCableUnionExtension
    {
        #region Methods

        public static string GetMarking(this BusSegmentItem seg, IOpsSlotSocket slotSocket)
        {
            var cableMarking = $"{slotSocket.Marking}.{seg.SegmentIndex}";

            if (seg.CableUnion != null)
            {
                seg.CableUnion.TryAutoMarking(cableMarking);

                cableMarking = seg.CableUnion.AutoMarkingName;
            }

            return cableMarking;
        }

        #endregion
    }
}
