/*
 * Prepares a heating project for an automated check. BeforeCheckAction refreshes the view and
 * makes the two linker calls, then computes the heating network once and rebuilds four report
 * families from that single result. AfterCheckAction does nothing, and no test artifacts are
 * returned. The services are injected, checked for null and stored, and none of these methods use
 * the project argument.
 */
using Prisarix.Acad;
using Prisarix.CAE.Project;
using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;
using Prisarix.Heating.AddIn.Report.Hydralic.SmallRingsReport;
using Prisarix.Heating.AddIn.Report.Hydralic.BalancingReport;
using Prisarix.Heating.AddIn.Report.Heat.HeatingDevicesHeatReport;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Module.Ifaces;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Выполняет обновление расчетов перед проверкой документа.
    /// </summary>
    [Component]
    public sealed class HtProjectAutoTestAction : ICaeProjectAutoTestAction
    {
        private readonly ITbUpdateViewService _tbUpdateViewService;
        private readonly IFullVirtualHeatingCalculator _fullVirtualHeatingCalculator;
        private readonly IHeatingRingHydralicUpdateCmd _heatingRingHydralicUpdateCmd;
        private readonly ISmallHydralicRingsUpdateCmd _smallHydralicRingsUpdateCmd;
        private readonly IBalancingReportUpdateCmd _balancingReportUpdateCmd;
        private readonly IHeatingDevicesHeatUpdateCmd _heatingDevicesHeatUpdateCmd;
        /// <summary>
        /// This linker is used only for the CheckEvents and CommandEnded calls made before the
        /// calculation.
        /// </summary>
        private readonly IAcadWoLinker _acadServicesLinkService;

        /// <summary>
        /// Создает экземпляр <see cref="HtProjectAutoTestAction"/>
        /// </summary>
        public HtProjectAutoTestAction(
            ITbUpdateViewService tbUpdateViewService,
            IFullVirtualHeatingCalculator fullVirtualHeatingCalculator,
            IHeatingRingHydralicUpdateCmd heatingRingHydralicUpdateCmd,
            ISmallHydralicRingsUpdateCmd smallHydralicRingsUpdateCmd,
            IBalancingReportUpdateCmd balancingReportUpdateCmd,
            IHeatingDevicesHeatUpdateCmd heatingDevicesHeatUpdateCmd,
            IAcadWoLinker acadServicesLinkService)
        {
            // The guards run in reverse order of the parameters. Any null argument throws before a
            // single field is assigned, so a constructed instance always has all seven services.
            Guard.ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
            Guard.ThrowIf.Argument.IsNull(heatingDevicesHeatUpdateCmd, nameof(heatingDevicesHeatUpdateCmd));
            Guard.ThrowIf.Argument.IsNull(balancingReportUpdateCmd, nameof(balancingReportUpdateCmd));
            Guard.ThrowIf.Argument.IsNull(heatingRingHydralicUpdateCmd, nameof(heatingRingHydralicUpdateCmd));
            Guard.ThrowIf.Argument.IsNull(smallHydralicRingsUpdateCmd, nameof(smallHydralicRingsUpdateCmd));
            Guard.ThrowIf.Argument.IsNull(fullVirtualHeatingCalculator, nameof(fullVirtualHeatingCalculator));
            Guard.ThrowIf.Argument.IsNull(tbUpdateViewService, nameof(tbUpdateViewService));

            _tbUpdateViewService = tbUpdateViewService;
            _fullVirtualHeatingCalculator = fullVirtualHeatingCalculator;
            _heatingRingHydralicUpdateCmd = heatingRingHydralicUpdateCmd;
            _smallHydralicRingsUpdateCmd = smallHydralicRingsUpdateCmd;
            _balancingReportUpdateCmd = balancingReportUpdateCmd;
            _heatingDevicesHeatUpdateCmd = heatingDevicesHeatUpdateCmd;
            _acadServicesLinkService = acadServicesLinkService;
        }

        /// <inheritdoc />
        public void BeforeCheckAction(CaeProject project)
        {
            // The view update and both linker calls finish before CalcNet, so the calculation runs
            // after them.
            _tbUpdateViewService.UpdateView();

            _acadServicesLinkService.CheckEvents();

            _acadServicesLinkService.CommandEnded();

            // This network result is computed once and shared by all four builders, so the reports
            // all come from the same calculation rather than four separate ones.
            var network = _fullVirtualHeatingCalculator.CalcNet();

            // The ring hydraulics, small rings, balancing and device heat documents are rebuilt in
            // this order, each from the network alone.
            _heatingRingHydralicUpdateCmd.BuildAllDocuments(network);
            _smallHydralicRingsUpdateCmd.BuildAllDocuments(network);
            _balancingReportUpdateCmd.BuildAllDocuments(network);
            _heatingDevicesHeatUpdateCmd.BuildAllDocuments(network);
        }

        /// <inheritdoc />
        public void AfterCheckAction(CaeProject project)
        {
        }

        /// <inheritdoc />
        public IReadOnlyList<object> GetAutoTestArtifacts(CaeProject project)
        {
            // A new empty list is returned on every call, so this action supplies no artifacts to
            // the auto test.
            return new List<object>();
        }
    }
}
