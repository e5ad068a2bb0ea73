/*
 * Calculates both hydraulics and heat for heating networks against a virtual building model,
 * without any user interaction. CalcNet loads a fresh net, builds networks from it, and drops any
 * network with critical errors. The remaining networks are checked on a second, new net, then
 * calculated into that same second net, with results copied only to owners.
 */
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;

[Component]
public sealed class FullVirtualHeatingCalculator : IFullVirtualHeatingCalculator
{
    private readonly IHeatingCalculatorHelper _calculatorHelper;
    private readonly IHeatingCalcNetworkChecker _checker;
    private readonly IBuildingModelService _buildingModelDwgBuilder;
    private readonly IAcadNetFactory _netFactory;

    public FullVirtualHeatingCalculator(
        IHeatingCalculatorHelper calculatorHelper,
        IHeatingCalcNetworkChecker checker,
        IBuildingModelService buildingModelService,
        IAcadNetFactory netFactory)
    {
        ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        ThrowIf.Argument.IsNull(calculatorHelper, nameof(calculatorHelper));
        ThrowIf.Argument.IsNull(checker, nameof(checker));
        ThrowIf.Argument.IsNull(buildingModelService, nameof(buildingModelService));

        _calculatorHelper = calculatorHelper;
        _checker = checker;
        _buildingModelDwgBuilder = buildingModelService;
        _netFactory = netFactory;
    }

    public IReadOnlyCollection<IHeatingCalcNetwork> CalcNet()
    {
        IAcadNet net = _netFactory.NewNet();
        IAcadNet copyNet = _netFactory.NewNet();
        // The source net is loaded before building. The virtual builder is used for building,
        // while the drawing building model service is only passed to the check.
        net.Load(null);
        // Networks with critical errors are excluded before checking, so they are neither
        // calculated nor returned.
        List<IHeatingCalcNetwork> networks = _calculatorHelper.BuildNetworks(net, new VirtualBuildingModelBuilder()).Where(net => !net.HasCriticalErrors).ToList();
        
        _checker.CheckNetworksOnVirtualModel(copyNet, networks, new List<IHeatingCalcNetworksCheck>
        {
            new NetworksValidCheck(),
            new NetworksAllObjectsReachableCheck()
        }, _buildingModelDwgBuilder);
        // Here the hydraulic calculator is resolved from the platform container rather than
        // composed from injected parts.
        _calculatorHelper.CalculateNetworks(copyNet, networks, new List<IHeatingCalcNetworkCalculator>
        {
            CwPlatform.ResolveNotNull<NetworkCalculators.HydralicNetworkCalculator>(),
            new HeatCalculator()
        }, new List<IHeatingNetworkAfterCalcAction>
        {
            new CopyCalcDataToOwnersAction()
        });
        return networks.AsReadOnly();
    }
}
