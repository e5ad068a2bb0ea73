/*
 * Verifies cable routing along fire-proof cable lines, and only when the bus builder's fire-proof
 * trace mode is on. Check visits each slot socket of every consumer control device. Each socket is
 * judged by the bus segments of its bus net's root item, which are tested through one
 * OpsBusFireProofContainer made with the socket's fire-protection flag. A socket with no failing
 * segment adds one success; otherwise ShowError adds one error that lists the traces of the
 * failing segments.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Extensions;
using Prisarix.Extensions;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.BusBuilder.FireProofCable;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверяет шлейфы опс на прокладку ОКЛ
    /// </summary>
    internal sealed class OpsFireProofCableBusCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OpsFireProofCableBusCheck(IAcadNet net)
            : base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПрокладкаОКЛ);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПрокладкаОКЛ);
        }

        protected override void Check()
        {
            // With the mode off, the whole check returns without touching either count.
            if (!OpsBusBuilder.IsTraceFireProofMode)
                return;

            foreach (var controlDevice in GetControlDevices())
                foreach (var socket in controlDevice.SlotSockets)
                    CheckSlotSocket(socket);
        }

        private IReadOnlyList<IConsumerControlDevice> GetControlDevices()
        {
            return AcadNet.GetNodes<IConsumerControlDevice>();
        }

        private void CheckSlotSocket(IOpsSlotSocket slotSocket)
        {
            // Star sockets, sockets without a bus net and nets with no segments are left out and
            // counted neither way.
            if (slotSocket.ConnectionType == OpsSlotSocketConnectionType.Star)
                return;

            var busNet = slotSocket.BusNet;

            if (busNet == null)
                return;

            var rootItem = busNet.RootItem;
            var busSegments = GetBusSegmentItems(rootItem);

            if (busSegments.IsEmpty())
                return;

            // One container serves every segment of this socket.
            var container = new OpsBusFireProofContainer(slotSocket.IsFireProtectSystem);
            var invalidSegments = new List<ITraceSegment>();

            // AddRange runs the lazy sequence from GetWrongTraceSegments at once, gathering
            // failures across all segments.
            foreach (var busSegment in busSegments)
                invalidSegments.AddRange(GetWrongTraceSegments(busSegment, container));

            // Success is counted once per socket, not per segment.
            if (invalidSegments.IsEmpty())
            {
                CountSuccObject++;
                return;
            }

            ShowError(slotSocket, invalidSegments);
        }

        private IReadOnlyList<BusSegmentItem> GetBusSegmentItems(IBusMainPointItem rootItem)
        {
            return rootItem.BusSegments.ToList();
        }

        /// <summary>
        /// Yields each trace segment for which the container's IsWayBySegment returns false for
        /// that segment and the bus segment's wire.
        /// </summary>
        private IEnumerable<ITraceSegment> GetWrongTraceSegments(BusSegmentItem busSegment, OpsBusFireProofContainer validator)
        {
            foreach (var segment in busSegment.Segments)
            {
                if (validator.IsWayBySegment(segment, busSegment.Wire))
                    continue;

                yield return segment;
            }
        }

        private void ShowError(IOpsSlotSocket slotSocket, IReadOnlyList<ITraceSegment> invalidSegments)
        {
            // When no control device parent is found, the name falls back to an empty string.
            var controlDevice = (slotSocket.GetParent<IConsumerControlDevice>() as IConsumerControlDevice);
            var controlDeviceName = (controlDevice as IOpsDevice)?.Label ?? string.Empty;
            // Fire-protection sockets use the message key for a cable laid outside the fire-proof
            // line. Other sockets use the key for a cable laid in it.
            var errorPattern = slotSocket.IsFireProtectSystem
                ? LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary._0_Шлейф__1__Кабель_2_УложенВнеОКЛ)
                : LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary._0_Шлейф__1__Кабель_2_Уложен_В_ОКЛ);
            var errorMessage = string.Format(errorPattern, controlDeviceName, slotSocket.Name, slotSocket.UsingCord?.Db.DbName);
            var errorObj = new CaeCheckErrorObj(errorMessage);

            // Distinct keeps each real trace once, even when several failing segments share it,
            // and null segments or traces are skipped.
            invalidSegments.Select(segment => segment?.RealTrace)
                           .Distinct()
                           .ForEach(obj => { if (obj != null) errorObj.AddErrorObj(obj); });

            ErrorList.Add(errorObj);
            CountErrorObject++;
        }
    }
}
