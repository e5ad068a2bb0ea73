/*
 * Orders sound alarm room records by their notifiers through OpsSoundNotifierOrderComparer; a null
 * record compares like a null notifier, so it sorts last.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports;

namespace Prisarix.OPS.SoundService
{
    public sealed class OpsSoundAlarmRoomRecordOrderComparer : IComparer<OpsSoundAlarmRoomRecord>
    {
        private readonly OpsSoundNotifierOrderComparer _notifierComparer=new OpsSoundNotifierOrderComparer();

        public int Compare(OpsSoundAlarmRoomRecord x, OpsSoundAlarmRoomRecord y)
        {
            return _notifierComparer.Compare(x?.Notifier, y?.Notifier);
        }
    }
}
