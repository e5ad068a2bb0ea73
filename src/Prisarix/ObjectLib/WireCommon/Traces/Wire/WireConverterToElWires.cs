/*
 * Migrates control ports and route cables from the CONTROL and INFO cable types to POWER,
 * remapping their database ids through the static id caches on DbWireConverterToElWires. Convert
 * does nothing when both caches are empty. Otherwise it converts the cables on every trace found
 * through the bank collection, then the ports in the net, saving modified objects after each step.
 * An id missing from the relevant cache is written as -1, and POWER entries are left unchanged.
 */
namespace Prisarix.ObjectLib.WireCommon.Traces.Wire
{

    using System;
    using System.Collections.Generic;
    using Prisarix.Acad;
    using Prisarix.Acad.Interop.NativeComponent;
    using Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;
    using Prisarix.ObjectLib.WireCommon.Module.WireConverterService;
    using Prisarix.SCS;
    using Prisarix.Utils;

    [Component]
    public sealed class WireConverterToElWires : IWireConverterFromOldFormat
    {
        /// <summary>
        /// Supplies the trace object ids for each trace UGO id; it is stored without a null check.
        /// </summary>
        private readonly IWoBankCollection _bankCollectionService;

        public WireConverterToElWires(IWoBankCollection bankCollectionService)
        {
            _bankCollectionService = bankCollectionService;
        }

        public void Convert(IAcadNet net)
        {
            // Both caches empty means there is no mapping data, so nothing is touched and nothing
            // is saved.
            var isConverted = DbWireConverterToElWires.ControlsIdCashe.Count != 0 || DbWireConverterToElWires.CordIdCashe.Count != 0;
            if (isConverted == false)
                return;

            // Конвертирование элементов - кабелей в схеме.
            ConvertCableSegments(net);

            // Конвертирование связей приборов, слейвов.
            ConvertControlPorts(net);
        }

        private void ConvertControlPorts(IAcadNet net)
        {
            foreach (var node in net.Nodes)
            {
                if (node is not ElControlPort controlPort)
                    continue;

                // Any other cable type passes through unchanged; unlike ConvertCableSegments,
                // there is no default branch that throws.
                var oldControlType = controlPort.CableType;
                switch (oldControlType)
                {
                    case CableTypeEnum.POWER:
                        // Уже используется нужный тип передачи.

                        break;

                    case CableTypeEnum.CONTROL:
                        // CONTROL ports look up UsingCableId in ControlsIdCashe, and INFO ports
                        // look up InfoDbId in CordIdCashe. Example: UsingCableId 7 mapped to 42
                        // gives DbId 42, while an unmapped id gives -1.
                        if (DbWireConverterToElWires.ControlsIdCashe.TryGetValue(controlPort.UsingCableId, out int wireDbId))
                        {
                            controlPort.DbId = wireDbId;
                            controlPort.Modify();
                        }
                        else
                        {
                            controlPort.DbId = -1;
                            controlPort.Modify();
                        }

                        controlPort.CableType = CableTypeEnum.POWER;
                        break;

                    case CableTypeEnum.INFO:
                        if (DbWireConverterToElWires.CordIdCashe.TryGetValue(controlPort.InfoDbId, out int cordDbId))
                        {
                            controlPort.DbId = cordDbId;
                            controlPort.Modify();
                        }
                        else
                        {
                            controlPort.DbId = -1;
                            controlPort.Modify();
                        }

                        controlPort.CableType = CableTypeEnum.POWER;
                        break;
                }
            }

            net.ModelObjects.SaveMeModifiedObjects();
        }

        private void ConvertCableSegments(IAcadNet net)
        {
            var allTraces = new List<GlobalId>();
            // GetBankColl returns the ids for one UGO id through an out array; the arrays for all
            // UGO ids are concatenated.
            foreach (var traceUgoId in TraceIds.TraceUgoIds)
            {
                _bankCollectionService.GetBankColl(out GlobalId[] traces, traceUgoId);
                allTraces.AddRange(traces);
            }

            foreach (var traceId in allTraces)
            {
                // Objects that do not open as IScsWireTraceSegment are skipped.
                var trace = net.OpenObject(traceId);
                if (trace is IScsWireTraceSegment wireTrace)
                {
                    foreach (var scsSegmentCable in wireTrace.RouteCables)
                    {
                        var oldControlType = scsSegmentCable.CableType;
                        switch (oldControlType)
                        {
                            case CableTypeEnum.CONTROL:
                                // CONTROL cables map through ControlDbId and INFO cables through
                                // InfoDbId. In both cases the owning trace is marked modified and
                                // the type becomes POWER.
                                if (DbWireConverterToElWires.ControlsIdCashe.TryGetValue(scsSegmentCable.ControlDbId, out int wireDbId))
                                {
                                    scsSegmentCable.DbId = wireDbId;
                                    trace.Modify();
                                }
                                else
                                {
                                    scsSegmentCable.DbId = -1;
                                    trace.Modify();
                                }

                                scsSegmentCable.CableType = CableTypeEnum.POWER;
                                break;

                            case CableTypeEnum.INFO:
                                if (DbWireConverterToElWires.CordIdCashe.TryGetValue(scsSegmentCable.InfoDbId, out int cordDbId))
                                {
                                    scsSegmentCable.DbId = cordDbId;
                                    trace.Modify();
                                }
                                else
                                {
                                    scsSegmentCable.DbId = -1;
                                    trace.Modify();
                                }

                                scsSegmentCable.CableType = CableTypeEnum.POWER;
                                break;

                            case CableTypeEnum.POWER:
                                // Уже используется нужный тип передачи.

                                break;
                            // Any other cable type aborts the conversion with an exception before
                            // the save below.
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }

            net.ModelObjects.SaveMeModifiedObjects();
        }
    }
}
