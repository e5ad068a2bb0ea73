/*
 * Copies the routed canal's settings onto a vertical cable device's drop segments when a canal is
 * routed through that device. Only segments on the same side of the device level as the routed
 * horizontal trace are changed, and only if that trace is the sole horizontal trace on its side.
 * TrySet runs its checks in order: the options are CanalRouteOptions with RouteInDowndrop set, the
 * device is an ScsVerticalCableObject, the routed trace carries a non-simple canal, and the drop
 * side can be found. Any failed check returns false with no changes. Levels are compared with a
 * 1e-05 tolerance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.Module;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Core.Canals.CanalService
{
    [Component]
    public sealed class TraceDropCanalSetter : ITraceDropCanalSetter
    {
        enum Side
        {
            /// <summary>
            /// None means the level matches the device level within tolerance, so it belongs to
            /// neither side.
            /// </summary>
            None,
            Above,
            Below
        }

        /// <summary>
        /// Returns true only when at least one drop segment was actually changed. Already matching
        /// segments do not count.
        /// </summary>
        public Boolean TrySet(IAcadVerticalTrace verticalTrace, GlobalId routedTraceId, ITraceDataSetter canalDataSetter)
        {
            Guard.ThrowIf.Argument.IsNull(verticalTrace, nameof(verticalTrace));
            Guard.ThrowIf.Argument.IsNull(canalDataSetter, nameof(canalDataSetter));

            if (canalDataSetter is not CanalRouteOptions options || !options.RouteInDowndrop)
                return false;

            if (verticalTrace is not ScsVerticalCableObject device)
                return false;

            if (!TryGetTraceCanal(device, routedTraceId, out var canal))
                return false;

            if (!TryGetFirstDropSide(device, routedTraceId, out var side))
                return false;

            return SetCanalToDropSegments(device, side, canal, options.CanalOptions);
        }

        /// <summary>
        /// Example with the device level at 1000: a routed trace at 1500 is Above, and others at
        /// 500 (Below) and 1000 (None) give true. Adding a trace at 2000 gives false. A routed
        /// trace at the device level always gives false.
        /// </summary>
        internal static Boolean IsFirstDropOnSide(
            AcadLevelPipe routedTraceLevel,
            IReadOnlyCollection<AcadLevelPipe> traceLevels,
            Double deviceLevel)
        {
            Guard.ThrowIf.Argument.IsNull(routedTraceLevel, nameof(routedTraceLevel));
            Guard.ThrowIf.Argument.IsNull(traceLevels, nameof(traceLevels));

            var traceSide = GetSide(routedTraceLevel.Level, deviceLevel);
            if (traceSide == Side.None)
                return false;

            // The routed trace is excluded by ==, so it must be the same item taken from
            // traceLevels.
            return traceLevels.All(traceLevel => traceLevel == routedTraceLevel
                                                || GetSide(traceLevel.Level, deviceLevel) != traceSide);
        }

        static Boolean TryGetTraceCanal(
            ScsVerticalCableObject device,
            GlobalId routedTraceId,
            [MaybeNullWhen(false)] out ScsCanal traceCanal)
        {
            // OpenObject may give null, in which case traceCanal is null and the check fails.
            traceCanal = device.Net.OpenObject(routedTraceId)?.GetChild<ScsCanal>();
            return traceCanal is { IsSimpleCanal: false };
        }

        static Boolean TryGetFirstDropSide(ScsVerticalCableObject device, GlobalId routedTraceId, out Side side)
        {
            side = Side.None;

            // Only the first main joint is used. A device without joints has no drop side.
            var deviceJoint = device.GetVerticalStructMainObjectJoints().FirstOrDefault() as IAcadJoint;
            if (deviceJoint == null)
                return false;

            var traceLevels = device.HorizontalTraceResolver.GetHorizontalTracePipes(device, deviceJoint);
            // Fewer than two horizontal traces returns false, so a device with a single trace
            // never has its drops updated.
            if (traceLevels.Count < 2)
                return false;

            // The routed trace is located by matching its pipe's AcId against the routed trace id.
            var routedTraceLevel = traceLevels.Find(traceLevel =>
                traceLevel.Pipe is IAcadObject acadObject
                && acadObject.AcId == routedTraceId);

            var deviceLevel = GetDeviceLevel(device);
            if (routedTraceLevel == null || !IsFirstDropOnSide(routedTraceLevel, traceLevels, deviceLevel))
                return false;

            side = GetSide(routedTraceLevel.Level, deviceLevel);
            return true;
        }

        static Boolean SetCanalToDropSegments(
            ScsVerticalCableObject device,
            Side side,
            ScsCanal traceCanal,
            CanalOptions canalOptions)
        {
            var deviceLevel = GetDeviceLevel(device);
            var isCreationChanged = false;

            // All vertical segments under the device are visited, including nested ones.
            foreach (var segment in ((AcadObject)device).GetChildrenRecursively<ScsVerticalStructSegment>())
            {
                if (!IsDropSegmentOnSide(segment, deviceLevel, side) || HasSameCanal(segment, traceCanal))
                    continue;

                SetCanalFromOptions(segment, canalOptions);
                isCreationChanged = true;
            }

            return isCreationChanged;
        }

        static Boolean IsDropSegmentOnSide(ScsVerticalStructSegment segment, Double deviceLevel, Side side)
        {
            // Zero-length segments (within 1e-05) are never treated as drops.
            if (segment.Length.IsZero(1e-05))
                return false;

            // For example, HeightUp 1800 and HeightDown 1200 give a center of 1500, which is Above
            // for a device level of 1000.
            var segmentCenterLevel = (segment.HeightUp + segment.HeightDown) / 2;
            return GetSide(segmentCenterLevel, deviceLevel) == side;
        }

        static Double GetDeviceLevel(ScsVerticalCableObject device)
        {
            // For example, a mounting height of 800 plus a connection height of 200 gives a level
            // of 1000.
            return device.MountingHeightMm + device.ConnectionHeightMm;
        }

        static Side GetSide(Double level, Double deviceLevel)
        {
            if (level.EqualsWithEpsilon(deviceLevel, 1e-05))
                return Side.None;

            return level > deviceLevel ? Side.Above : Side.Below;
        }

        static Boolean HasSameCanal(ScsVerticalStructSegment segment, ScsCanal traceCanal)
        {
            var canal = segment.GetChild<ScsCanal>();
            // A segment with no canal never matches, so it always receives the options. A match
            // needs both the same runtime type and the same DbId.
            return canal != null
                   && canal.GetType() == traceCanal.GetType()
                   && canal.DbId == traceCanal.DbId;
        }

        static void SetCanalFromOptions(ScsVerticalStructSegment segment, CanalOptions canalOptions)
        {
            using(new RecreateCanalCookie(segment))
            {
                canalOptions.SetDataToTrace(segment, false);
            }

            // Grooming and the title are refreshed only after the cookie scope ends.
            segment.UpdateGrooming();
            segment.UpdateTitleName();
        }
    }
}
