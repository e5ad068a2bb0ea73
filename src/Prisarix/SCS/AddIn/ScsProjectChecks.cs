/*
 * Supplies the SCS group of project checks. Each call builds five new check objects for the given
 * net, in a fixed order. Only ScsCheck also receives the injected empty-trace canal creator
 * service.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS.CheckModule.Checks;
using Prisarix.Utils;
using System.Collections.Generic;


namespace Prisarix.SCS.AddIn {
    [Component]
    public sealed class ScsProjectChecks : IProjectCheckGroup {
        public ScsProjectChecks(IEmptyTraceCanalCreatorService canalCreatorService) {
            Guard.ThrowIf.Argument.IsNull(canalCreatorService, nameof(canalCreatorService));

            _canalCreatorService = canalCreatorService;
        }

        /// <summary>
        /// Each call creates new check instances bound to the net passed in; none of them is
        /// cached.
        /// </summary>
        public IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net) {
            return new List<CaeBaseCheck> {
                new DesignElementChecks(net),
                new ScsCheck(net, _canalCreatorService),
                new CheckAdmissibility(net),
                new WcRoomCheck(net),
                new BuildingModelCheck(net)
            };
        }

        private readonly IEmptyTraceCanalCreatorService _canalCreatorService;
    }
}
