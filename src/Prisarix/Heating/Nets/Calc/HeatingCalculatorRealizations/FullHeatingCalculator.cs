/*
 * Runs the full heating network calculation around an interactive equipment-selection loop.
 * CalcNet builds networks against a virtual building model, checks them, and runs the hydraulic
 * and heat calculators. It then writes the calculated parameters back into each network's input
 * and shows the selection form. The loop repeats while the form asks to recalculate, carrying the
 * chosen building index and the selected network into the next pass. When the form asks to show
 * the net, the networks are rebuilt against the drawing building model service, recalculated with
 * extra after-actions, and checked on the real model.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Calc.NetworkCalculators;
using Prisarix.Piping.Common.Module;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Guard;

namespace Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations
{
    [Component]
    public sealed class FullHeatingCalculator : IFullHeatingCalculator
    {
        private readonly IHeatingCalculatorHelper _calculatorHelper;
        private readonly IHeatingCalcNetworkChecker _checker;
        private readonly IBuildingModelService _buildingModelDwgBuilder;
        /// <summary>
        /// Composed in the constructor from the ring calculator, heat distributor and rings
        /// balancer; those three dependencies are not stored anywhere else.
        /// </summary>
        private readonly HydralicNetworkCalculator _hydralicNetworkCalculator;
        private readonly IHeatingSelectEquipmentShower _heatingSelectEquipmentShower;
        private readonly IAcadNetFactory _netFactory;

        public FullHeatingCalculator(
            IHeatingCalculatorHelper calculatorHelper,
            IHeatingCalcNetworkChecker checker,
            IBuildingModelService buildingModelDwgBuilder,
            IHeatingHydralicRingCalculator hydralicRingCalculator,
            IHeatingHeatDistributor heatDistributor,
            IHeatingRingsBalancer ringsBalancer,
            IHeatingSelectEquipmentShower heatingSelectEquipmentShower,
            IAcadNetFactory netFactory)
        {
            // Every dependency is rejected when null, including the three that are only used to
            // compose _hydralicNetworkCalculator.
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            ThrowIf.Argument.IsNull(calculatorHelper, nameof(calculatorHelper));
            ThrowIf.Argument.IsNull(checker, nameof(checker));
            ThrowIf.Argument.IsNull(buildingModelDwgBuilder, nameof(buildingModelDwgBuilder));
            ThrowIf.Argument.IsNull(hydralicRingCalculator, nameof(hydralicRingCalculator));
            ThrowIf.Argument.IsNull(heatDistributor, nameof(heatDistributor));
            ThrowIf.Argument.IsNull(ringsBalancer, nameof(ringsBalancer));
            ThrowIf.Argument.IsNull(heatingSelectEquipmentShower, nameof(heatingSelectEquipmentShower));

            _calculatorHelper = calculatorHelper;
            _checker = checker;
            _buildingModelDwgBuilder = buildingModelDwgBuilder;
            _heatingSelectEquipmentShower = heatingSelectEquipmentShower;
            _netFactory = netFactory;
            _hydralicNetworkCalculator = new HydralicNetworkCalculator(hydralicRingCalculator, heatDistributor, ringsBalancer);
        }

        /// <summary>
        /// Each read creates a fresh list and a fresh HeatCalculator, while the hydraulic
        /// calculator instance is shared across reads and calls.
        /// </summary>
        private List<IHeatingCalcNetworkCalculator> Calculators => new (){_hydralicNetworkCalculator, new HeatCalculator()};
        private List<IHeatingNetworkAfterCalcAction> AfterCalcActions => new () { new CopyCalcDataToOwnersAction() };
        /// <summary>
        /// ShowCalcNet also reads this, so the virtual-model and real-model passes run the same
        /// three checks.
        /// </summary>
        private List<IHeatingCalcNetworksCheck> Checks => new ()
        {
            new BuildingModelValidCheck(),
            new NetworksValidCheck(),
            new NetworksAllObjectsReachableCheck()
        };

        /// <summary>Расчет сетей теплоснабжения</summary>
        /// <param name="heatingNet">Исходный модель тепловых сетей</param>
        /// <returns>Рассчитанные сети</returns>
        /// <exception cref="ArgumentNullException">Если heatingNet равен null</exception>
        public ReadOnlyCollection<IHeatingCalcNetwork> CalcNet(IAcadNet heatingNet)
        {
            ThrowIf.Argument.IsNull(heatingNet, nameof(heatingNet));

            // Null on the first pass, so the form receives no previously selected network; later
            // passes hand back the selection from the previous form result.
            HeatingSelectEquipmentShowerResults result = null;
            List<IHeatingCalcNetwork> networks;
            // Null leaves the first build unrestricted by building. After each pass it holds the
            // first network's building index, so recalculation and the final rebuild target the
            // same building.
            int? selectedBuildingIndex = null;

            // A single target net is shared by every check and calculation in this call, both
            // inside the loop and in the final rebuild.
            IAcadNet destNet = _netFactory.NewNet();
            do
            {
                networks = _calculatorHelper.BuildNetworks(heatingNet, new VirtualBuildingModelBuilder(), selectedBuildingIndex);

                if (!networks.Any())
                {
                    // Nothing to calculate, so the empty list is returned without showing any
                    // form.
                    return networks.AsReadOnly();
                }

                // A failed check returns the built but uncalculated networks and leaves before any
                // input is saved.
                if (!_checker.CheckNetworksOnVirtualModel(destNet, networks, Checks, _buildingModelDwgBuilder))
                {
                    return networks.AsReadOnly();
                }

                _calculatorHelper.CalculateNetworks(destNet, networks, Calculators, AfterCalcActions);
                // Calculation has already completed for these networks; the message only informs
                // the user.
                if (networks.Any(net => net.BalancingRings.Count == 0))
                {
                    ShowBalancingRingsNotSelected();
                }

                FillHeatingInputWithCalculatedParameters(networks);

                // First() cannot throw here because the empty case returned above.
                selectedBuildingIndex = networks.First().BuildingModel.BuildingIndex;
                result = _heatingSelectEquipmentShower.ShowSelectEquipmentForm(networks, result?.SelectedNetwork);
            }
            while(result.Recalculate);
       
            // After the loop result is not null, since every path that skips assigning it returns
            // earlier. When ShowNet is false, the networks from the last loop pass are returned as
            // they are.
            if (result.ShowNet)
            {
                // Rebuilt with the drawing building model service instead of the virtual builder,
                // reusing the building index chosen in the loop.
                networks = _calculatorHelper.BuildNetworks(heatingNet, _buildingModelDwgBuilder, selectedBuildingIndex);
                // Unlike the loop, the after-actions here also copy results to the input and to
                // views.
                _calculatorHelper.CalculateNetworks(destNet, networks, Calculators, new List<IHeatingNetworkAfterCalcAction>
                {
                    new CopyCalcDataToOwnersAction(),
                    new CopyCalcDataToInputAction(),
                    new CopyCalcDataToViewsAction()
                });
                ShowCalcNet(destNet, networks);
            }

            return networks.AsReadOnly();
        }

        private void ShowCalcNet(IAcadNet destNet, List<IHeatingCalcNetwork> networks)
        {
            // Runs the shared checks against the real model on the net that the final calculation
            // filled.
            _checker.CheckNetworksOnRealModel(destNet, networks, Checks);
        }

        private static void ShowBalancingRingsNotSelected()
        {
            // The message box is resolved from the platform on each call, and the localized
            // template receives three localized names as format arguments.
            CwPlatform.ResolveNotNull<IMessageBox>()
                .Show(string.Format
                    (HtNetsLocalizationDictionary.НеВыбраноНиОдноЦиркуляционноеКольцоДляБалансировки.GetLocalizedString(),
                        PipingCommonLocalizationDictionary.БалансировочныйКлапан.GetLocalizedString(),
                        HtNetsLocalizationDictionary.ЦиркуляционныеКольцаДляОтчетов.GetLocalizedString(),
                        HtNetsLocalizationDictionary.ВсеКольца.GetLocalizedString()));
        }

        private static void FillHeatingInputWithCalculatedParameters(IReadOnlyList<IHeatingCalcNetwork> calcNetworks)
        {
            foreach (var calcNetwork in calcNetworks)
            {
                // Volume, hydraulic resistance, coolant flow and heat come from the network's
                // select-equipment object, while the return temperature is taken directly from the
                // network output.
                var selectEquipment = new HeatingInputSelectEquipment(calcNetwork);
                var input = calcNetwork.Input;
                var output = calcNetwork.Output;
                input.CalculatedReturnTemperature = output.ReturnTemperature;
                input.CalculatedVolume = selectEquipment.Volume;
                input.CalculatedHydralicResistanceDeviceAndHeat = selectEquipment.HydralicResistanceDeviceAndHeat;
                input.CalculatedCoolantFlow = selectEquipment.CoolantFlow;
                input.CalculatedHeat = selectEquipment.Heat;
                // Each input is saved inside the loop, so an exception partway through leaves the
                // earlier inputs already saved.
                input.SaveMe();
            }
        }
    }
}
