/*
 * Runs the full heating calculation over the drawing and rebuilds five reports from its result.
 * Device nodes are collected first, then a new net is created and loaded, and the calculator turns
 * it into the calculated nets that every report builder receives. Report builders arrive as one
 * injected list and are picked out by interface type in a fixed order; if one is missing, the
 * command throws at that point, after the reports ahead of it have already been built.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.CAE.CadCommand;
using Prisarix.Heating.AddIn.Report.CommonReport;
using Prisarix.Heating.AddIn.Report.Heat.HeatingDevicesHeatReport;
using Prisarix.Heating.AddIn.Report.Hydralic.BalancingReport;
using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;
using Prisarix.Heating.AddIn.Report.Hydralic.SmallRingsReport;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Module;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    [InvokeOnlyOnOpenPlan()]
    public sealed class CalcHeating : ICadCommand
    {
        private readonly IHtDeviceNodeService _htDeviceNodeService;
        private readonly IAcadNetFactory _acadNetFactory;
        private readonly IFullHeatingCalculator _fullHeatingCalculator;
        private readonly IReadOnlyList<IHeatingHydralicUpdateCmd> _hydralicUpdateCmds;
        public CalcHeating(IHtDeviceNodeService htDeviceNodeService, IAcadNetFactory acadNetFactory, IFullHeatingCalculator fullHeatingCalculator, IReadOnlyList<IHeatingHydralicUpdateCmd> hydralicUpdateCmds)
        {
            Guard.ThrowIf.Argument.IsNull(hydralicUpdateCmds, nameof(hydralicUpdateCmds));
            Guard.ThrowIf.Argument.IsNull(htDeviceNodeService, nameof(htDeviceNodeService));
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            Guard.ThrowIf.Argument.IsNull(fullHeatingCalculator, nameof(fullHeatingCalculator));
            _htDeviceNodeService = htDeviceNodeService;
            _acadNetFactory = acadNetFactory;
            _fullHeatingCalculator = fullHeatingCalculator;
            _hydralicUpdateCmds = hydralicUpdateCmds;
        }

        public string Group => "CWP_TOOLBAR_CMDS";
        public string Name => "HT_CALC";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.NEW_CMD;

        public void Invoke()
        {
            _htDeviceNodeService.CollectHtDeviceNodes();
            var net = _acadNetFactory.NewNet();

            net.Load();
            var calcNets = _fullHeatingCalculator.CalcNet(net);

            GetCommand<ICommonHeatingReportUpdateCmd>().BuildAllDocuments(calcNets);
            GetCommand<IHeatingRingHydralicUpdateCmd>().BuildAllDocuments(calcNets);
            GetCommand<ISmallHydralicRingsUpdateCmd>().BuildAllDocuments(calcNets);
            GetCommand<IHeatingDevicesHeatUpdateCmd>().BuildAllDocuments(calcNets);
            GetCommand<IBalancingReportUpdateCmd>().BuildAllDocuments(calcNets);
        }

        /// <summary>
        /// Returns the first injected command that implements T, typed as the base interface
        /// because callers only use BuildAllDocuments. If several commands implement the same T,
        /// only the first in list order is used; if none does, an exception naming T's full type
        /// name is thrown.
        /// </summary>
        private IHeatingHydralicUpdateCmd GetCommand<T>() where T : class, IHeatingHydralicUpdateCmd
        {
            var cmd = _hydralicUpdateCmds.OfType<T>().FirstOrDefault();
            if (cmd == null)
            {
                throw new System.Exception($"Command {typeof(T).FullName} can't be found");
            }

            return cmd;
        }
    }
}
