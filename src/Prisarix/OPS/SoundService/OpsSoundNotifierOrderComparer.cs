/*
 * Orders notifiers for the sound report. Nulls come last, and notifiers with a master slot node
 * come before those without one. Connected notifiers are then compared by control device mark,
 * then by slave train number, then by train number, each through StringNumberComparer.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Static;
using Prisarix.Utils;

namespace Prisarix.OPS.SoundService
{
    public sealed class OpsSoundNotifierOrderComparer : IComparer<IOpsNotifier>
    {
        private readonly StringNumberComparer _markComparer=new StringNumberComparer();

        public int Compare(IOpsNotifier x, IOpsNotifier y)
        {
            // The same reference, including two nulls, compares equal.
            if (x == y)
                return 0;
            if (x == null)
                return 1;
            if (y == null)
                return -1;
            bool controlOfX = HasControlDevice(x);
            bool controlOfY = HasControlDevice(y);
            if (controlOfX != controlOfY)
            {
                if (!controlOfX)
                    return 1;
                return -1;
            }
            // Two notifiers without a control device compare equal, so the sort decides their
            // relative order.
            if (!controlOfX)
                return 0;
            int res = _markComparer.Compare(x.MarkControlDeviceOrControllerOrAmplifier,y.MarkControlDeviceOrControllerOrAmplifier);
            if (res != 0)
                return res;
            res = _markComparer.Compare(x.MarkSlaveTrainNumber,y.MarkSlaveTrainNumber);
            if (res != 0)
                return res;
            return _markComparer.Compare(x.MarkTrainNumber,y.MarkTrainNumber);
        }

        private static bool HasControlDevice(IOpsNotifier notifier)
        {
            return OpsDeviceMethods.GetNodeOfMasterSlot(notifier) != null;
        }
    }
}
