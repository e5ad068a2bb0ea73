/*
 * Splits the heating calculation into two steps. First it builds calculation networks from a
 * drawing net with a model builder and an optional building index. Then it runs the given
 * calculators and after-calc actions over those networks against a destination net.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingCalculatorHelper
{
    List<IHeatingCalcNetwork> BuildNetworks(IAcadNet heatingNet, IBuildingModelBuilder modelBuilder,
        int? buildingIndex = null);

    void CalculateNetworks(IAcadNet destNet, IEnumerable<IHeatingCalcNetwork> network,
        List<IHeatingCalcNetworkCalculator> calculators, List<IHeatingNetworkAfterCalcAction> afterCalcActions);
}
