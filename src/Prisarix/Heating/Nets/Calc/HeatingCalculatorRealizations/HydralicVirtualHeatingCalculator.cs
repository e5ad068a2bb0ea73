/*
 * Runs only the hydraulic part of the heating calculation, on networks built from a freshly loaded
 * net with a virtual building model. Unlike the full virtual calculation, it keeps networks with
 * critical errors and runs no heat calculator. Results go to owners through the after-action that
 * does not open the drawing. The networks are checked on a second net, which then receives the
 * calculation.
 */
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Calc.NetworkCalculators;
using Prisarix.Piping.Common.Module;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations
{
    /// <summary>
    /// Гидравлический расчет без печати на чертеж
    /// </summary>
    [Component]
    public sealed class HydralicVirtualHeatingCalculator : IHydralicVirtualHeatingCalculator
    {
        private readonly IHeatingCalculatorHelper _calculatorHelper;
        private readonly IHeatingCalcNetworkChecker _checker;
        private readonly IBuildingModelService _buildingModelDwgBuilder;
        private readonly IAcadNetFactory _netFactory;

        /// <summary>
        /// All four dependencies are required, although the building model service is only passed
        /// on to the virtual-model check.
        /// </summary>
        public HydralicVirtualHeatingCalculator(
            IHeatingCalculatorHelper calculatorHelper,
            IHeatingCalcNetworkChecker checker,
            IBuildingModelService bukModelService,
            IAcadNetFactory netFactory)
        {
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            ThrowIf.Argument.IsNull(calculatorHelper, nameof(calculatorHelper));
            ThrowIf.Argument.IsNull(checker, nameof(checker));
            ThrowIf.Argument.IsNull(bukModelService, nameof(bukModelService));

            _calculatorHelper = calculatorHelper;
            _checker = checker;
            _buildingModelDwgBuilder = bukModelService;
            _netFactory = netFactory;
        }

        public IReadOnlyCollection<IHeatingCalcNetwork> CalcNet()
        {
            IAcadNet net = _netFactory.NewNet();
            IAcadNet copyNet = _netFactory.NewNet();
            net.Load(null);
            // No critical-error filter is applied, so every built network is checked, calculated
            // and returned.
            List<IHeatingCalcNetwork> networks = _calculatorHelper.BuildNetworks(net, new VirtualBuildingModelBuilder()).ToList();

            _checker.CheckNetworksOnVirtualModel(copyNet, networks, new List<IHeatingCalcNetworksCheck>
            {
                new NetworksValidCheck(),
                new NetworksAllObjectsReachableCheck()
            }, _buildingModelDwgBuilder);
            // The single calculator is resolved from the platform container on each call.
            _calculatorHelper.CalculateNetworks(copyNet, networks, new List<IHeatingCalcNetworkCalculator> { CwPlatform.ResolveNotNull<HydralicNetworkCalculator>() }, new List<IHeatingNetworkAfterCalcAction>
            {
                new CopyCalcDataToOwnersWithoutOpenDwgAction()
            });
            return networks.AsReadOnly();
        }
    }
}
