/*
 * Lays wires over a loaded network graph and then computes wire lengths through the injected bus
 * builder, with NetLoaded running RouteWires and then CalcWireLength. RouteWires resets the
 * Dijkstra state and clears automatic marking on cable union nodes. It then collects master bus
 * devices, builds a bus net for each of their master slot sockets, and saves modified model
 * objects.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.OPS.BusBuilder;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.OPS.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.Module
{
    /// <summary>
    ///     Класс позволящий прокладывать провода в схеме
    /// </summary>
    [Component]
    public sealed class OpsBusNetBuilder : IOpsBusNetBuilder, IEtModelOnLoadNetHandler
    {
        private readonly IOpsBusBuilder _opsBusBuilder;
        private readonly Acad.Interop.NativeComponent.IAcadHighlightManager _acadHighlightManager;

        public OpsBusNetBuilder(IOpsBusBuilder opsBusBuilder, Acad.Interop.NativeComponent.IAcadHighlightManager acadHighlightManager)
        {
            // Both dependencies are required, so a null fails at construction rather than on the
            // first routing call.
            Guard.ThrowIf.Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));
            Guard.ThrowIf.Argument.IsNull(opsBusBuilder, nameof(opsBusBuilder));

            _opsBusBuilder = opsBusBuilder;
            _acadHighlightManager = acadHighlightManager;
        }

        #region Members of IOpsBusNetBuilder

        /// <summary>
        /// Routing runs first, then length calculation, both on the same net instance.
        /// </summary>
        public void NetLoaded(IAcadNet net)
        {
            RouteWires(net);
            CalcWireLength(net);
        }

        /// <summary>
        ///     Прокладывает провода в схеме
        /// </summary>
        /// <param name="net">Объект графа, представлящий схему</param>
        /// <returns>список интерфейсов IBusDevice</returns>
        public List<IBusDevice> RouteWires(IAcadNet net)
        {
            // This reads a static setting on OpsBusBuilder, not the injected instance. The
            // estimate method only adds a console notice here and leaves the routing below
            // unchanged.
            if (OpsBusBuilder.TraceRoutingMethod == TraceRoutingMethodEnum.EstimateMethod)
                _acadHighlightManager.AcadConsolePrint("\n" + OpsCoreLocalizationDictionary.Внимание_ДляРасчетаДлинКабеляИспользуетсяОценочныйМетод.GetLocalizedString());

            var list = new List<IBusDevice>();

            // The Dijkstra state is reset once per call, before any slot is built.
            net.DijkstraAlgorithm.Initialize();
            var builder = _opsBusBuilder;
            var busDevList = new List<IBusDevice>();
            // A node can be both a cable union and a bus device, and the two checks are
            // independent.
            foreach (var node in net.Nodes)
            {
                (node as ICableUnion)?.ResetAutoMarkingName(); //Сбрасываем автомаркировку проводов

                var busDevice = node as IBusDevice;
                if (busDevice != null && busDevice.IsMasterDevice)
                    busDevList.Add(busDevice);
            }

            RouteWiresForDevList(busDevList, builder);
            // Modified objects are saved once, after every slot has been built.
            net.ModelObjects.SaveMeModifiedObjects();
            // The returned list holds exactly the master devices, including those that had no
            // slots.
            list.AddRange(busDevList);
            return list;
        }

        void RouteWiresForDevList(IEnumerable<IBusDevice> masterDeviceList, IOpsBusBuilder busBuilder)
        {
            foreach (var device in masterDeviceList)
            {
                //получаем для данного устройства все слота прокладки сети
                var slots = device.GetMasterSlotSockets();
                // Devices without master slot sockets are skipped here but still returned by
                // RouteWires.
                if (slots.Count == 0)
                    continue;
                // Each slot's BusNet is overwritten with a freshly built net.
                slots.ForEach(slot => slot.BusNet = busBuilder.Build(slot, true));
            }
        }

        /// <summary>
        /// Delegates entirely to the bus builder and does not route wires.
        /// </summary>
        public void CalcWireLength(IAcadNet net)
        {
            _opsBusBuilder.DoWireCalc(net);
        }

        #endregion
    }
}
