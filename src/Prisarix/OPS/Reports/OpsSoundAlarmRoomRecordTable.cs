using System.Collections.Generic;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Таблица ведомости ОПС.Оповещение (раздел Расчет ТШС.Оповещение)
    /// </summary>
    public sealed class OpsSoundAlarmRoomRecordTable
    {
        /// <summary>
        /// Создает новую запись ведомости
        /// </summary>
        /// <param name="notifier">Оповещатель</param>
        /// <returns></returns>
        public OpsSoundAlarmRoomRecord NewRecord(IOpsNotifier notifier)
        {
            // The record is bound to this table so it can ask the table to refresh its siblings;
            // it is kept until the table itself is dropped.
            var record = new OpsSoundAlarmRoomRecord(this, notifier);
            _records.Add(record);
            return record;
        }

        /// <summary>
        /// Обновить данные по таблице
        /// </summary>
        internal void UpdateRoomData(OpsSoundAlarmRoomRecord opsSoundAlarmRoomRecord)
        {
            foreach (var record in _records)
            {
                // Records are matched by contour reference, so every notifier record of the same
                // room is recalculated together, including the caller.
                if (record.Contour == opsSoundAlarmRoomRecord.Contour)
                {
                    record.UpdateRecord();
                }
            }
        }

        #region Поля

        /// <summary>
        /// Список записей ведомости
        /// </summary>
        private readonly List<OpsSoundAlarmRoomRecord> _records = new List<OpsSoundAlarmRoomRecord>();

        #endregion
    }
}
