/*
 * Turns the bus nets routed from a device's master slot sockets into cabling table rows.
 * AddRecordsFromDevice visits each master slot socket; for a socket with a bus net,
 * SetFromSlotSocket keeps only root bus segments that are taken into account and have point items
 * at both ends. BuildRecords then adds one main row per segment, plus one extra row for each
 * further channel piece. The _processedCableUnions set lives as long as the instance, so a cable
 * union is reported once per creator, across all devices passed to it.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.CablingTable
{
    internal sealed class OpsTableCablingCreator
    {
        public void AddRecordsFromDevice(IBusDevice masterDevice, ICollection<OpsTableCablingRecord> result)
        {
            foreach (var socket in masterDevice.GetMasterSlotSockets())
            {
                SetFromSlotSocket(socket, result);
            }
        }

        private void SetFromSlotSocket(IOpsSlotSocket slotSocket, ICollection<OpsTableCablingRecord> result)
        {
            // A socket without a bus net contributes no rows.
            if (slotSocket.BusNet == null)
            {
                return;
            }

            foreach (BusSegmentItem seg in slotSocket.BusNet.RootItem.BusSegments)
            {
                if (!seg.TakeIntoAccount)
                {
                    continue;
                }

                if (seg.FromPoint is not IPointItem startPoint)
                {
                    continue;
                }

                if (seg.ToPoint is not IPointItem endPoint)
                {
                    continue;
                }

                BuildRecords(startPoint, endPoint, seg, slotSocket, result);
            }
        }

        private void BuildRecords(IPointItem startPoint, IPointItem endPoint, BusSegmentItem seg, IOpsSlotSocket slotSocket, ICollection<OpsTableCablingRecord> result)
        {
            // Only the first segment seen for a cable union produces rows; later segments of the
            // same union return here before anything is added.
            if (seg.CableUnion != null)
            {
                // Жгут уже обработан
                if (_processedCableUnions.Contains(seg.CableUnion))
                {
                    return;
                }

                // Добавляем жгут
                _processedCableUnions.Add(seg.CableUnion);
            }

            List<ScsCablingRecord> records = ScsCablingRecordCreator.CollectSegmentData(seg.Segments);

            string segNumber = seg.GetMarking(slotSocket);
            var record = new OpsTableCablingRecord(startPoint, endPoint) { SegmentNumber = segNumber };
            result.Add(record);

            // The wire is set only for a positive database id; otherwise record.Wire keeps its
            // default.
            if (seg.Wire.DbId > 0)
            {
                record.Wire = seg.Wire.Db;
            }

            // The segment's length with its safety allowance is taken as is, with no conversion to
            // metres.
            record.WireLengthValue = seg.LengthWithSafePrp;

            var i = 0;
            foreach (ScsCablingRecord scsCablingRecord in records)
            {
                // Adds the SCS safety percentage, then converts to metres: a Length of 12500 with
                // SafeCoefStatic 10 gives 12500 + 1250 = 13750, then 13.75. CanalLength shows
                // Math.Ceiling, "14", while CanalLengthValue keeps 13.75.
                double segLen = scsCablingRecord.Length + scsCablingRecord.Length * ScsCord.SafeCoefStatic / 100.0;
                segLen /= 1000; // таблица трассировки строится в метрах.

                var canalLength = DoubleParser.ToString(Math.Ceiling(segLen), null);

                // The first channel piece fills the segment's own row. Each later piece gets a row
                // holding only channel fields, added after it. With no pieces, the main row has no
                // channel data.
                if (i == 0)
                {
                    record.Canal = scsCablingRecord.CableName;
                    record.CanalLength = canalLength;
                    record.CanalLengthValue = segLen;
                }
                else
                {
                    var rec = new OpsTableCablingRecord { Canal = scsCablingRecord.CableName, CanalLength = canalLength, CanalLengthValue = segLen };
                    result.Add(rec);
                }

                i++;
            }
        }

        /// <summary>
        /// Shared across all AddRecordsFromDevice calls on this instance, so a new creator is
        /// needed to report unions again.
        /// </summary>
        private readonly HashSet<ICableUnion> _processedCableUnions = new();
    }
}
