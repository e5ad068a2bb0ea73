using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Проверяет тепловую сеть на корректность
/// </summary>
public interface IHeatingCalcNetworkChecker
{
    /// <summary> Проверяет тепловую сеть на корректность (возможность расчета) на реальной модели. </summary>
    /// <param name="destNet"> Тепловая сеть. </param>
    /// <param name="heatingCalcNetworks"> Расчетные модели тепловых сетей. </param>
    /// <param name="checks"> Набор проверок. </param>
    /// <returns> Прошли ли проверку. </returns>
    bool CheckNetworksOnRealModel(IAcadNet destNet, List<IHeatingCalcNetwork> heatingCalcNetworks,
        IEnumerable<IHeatingCalcNetworksCheck> checks);

    /// <summary> Проверяет тепловую сеть на корректность (возможность расчета) на виртуальной модели. </summary>
    /// <param name="destNet"> Тепловая сеть. </param>
    /// <param name="heatingCalcNetworks"> Расчетные модели тепловых сетей. </param>
    /// <param name="checks"> Набор проверок. </param>
    /// <param name="buildingModelDwgBuilder"> Построитель модели здания на основе графа. </param>
    bool CheckNetworksOnVirtualModel(IAcadNet destNet, List<IHeatingCalcNetwork> heatingCalcNetworks, IEnumerable<IHeatingCalcNetworksCheck> checks,
        IBuildingModelDwgBuilder buildingModelDwgBuilder);
}
