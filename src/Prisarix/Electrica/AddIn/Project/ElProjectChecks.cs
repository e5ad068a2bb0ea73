/*
 * Provides the electrical project check group. GetChecks builds a new list for the given net on
 * every call, with nine top-level checks. WcRoomCheck wraps ElRoomMinLuminanceOfLightPointerCheck
 * and ElFloorMinimumOperatingTimeForEmergencyLightingCheck. Only ElEquipmentChecks receives the
 * message box and the empty-trace canal creator service held by this class.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Electrica.CheckService;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Traces;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Trace = Prisarix.ObjectLib.WireCommon.Traces.Trace;

namespace Prisarix.Electrica.AddIn.Project
{
    [Component]
    public sealed class ElProjectChecks : IProjectCheckGroup
    {
        [NotNull]
        private readonly IMessageBox _messageBox;
        [NotNull]
        private readonly Trace.IEmptyTraceCanalCreatorService _canalCreatorService;

        /// <summary>
        /// Both services are required, and they are stored only to be handed to ElEquipmentChecks.
        /// </summary>
        public ElProjectChecks(IMessageBox messageBox, Trace.IEmptyTraceCanalCreatorService canalCreatorService)
        {
            Guard.ThrowIf.Argument.IsNull(canalCreatorService);
            Guard.ThrowIf.Argument.IsNull(messageBox);
            _messageBox = messageBox;
            _canalCreatorService = canalCreatorService;
        }

        [NotNull]
        public IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net)
        {
            // Check instances are not cached. Each call gives the caller its own objects, all
            // bound to the net passed in.
            return new List<CaeBaseCheck>
                       {
                           new DesignElementChecks(net),
                           new ElEquipmentChecks(net, _messageBox, _canalCreatorService),
                           new ElWiringEquipChecks(net),
                           new ElCommonCheck(net),
                           new ElFiderAprGroupChecks(net),
                           new ElTracesChecks(net),
                           new ElCableChecks(net),
                           new WcRoomCheck(net, new List<CaeBaseCheck>
                                                    {
                                                        new ElRoomMinLuminanceOfLightPointerCheck(net),
                                                        new ElFloorMinimumOperatingTimeForEmergencyLightingCheck(net)
                                                    }),
                           new BuildingModelCheck(net)
                       };
        }
    }
}
