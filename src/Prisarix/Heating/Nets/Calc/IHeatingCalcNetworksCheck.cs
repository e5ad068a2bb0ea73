using System.Collections.Generic;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Проверка тепловых сетей.
/// </summary>
public interface IHeatingCalcNetworksCheck
{
    /// <summary> Проверяет тепловую сеть на корректность (возможность расчета). </summary>
    /// <param name="heatingCalcNetworks"> Расчетные модели тепловых сетей. </param>
    /// <param name="buildingModel"> Модель здания. </param>
    /// <returns> Прошли ли проверку. </returns>
    HeatingCalcNetworksCheckResult Check(List<IHeatingCalcNetwork> heatingCalcNetworks,
        IBuildingModelBuilding buildingModel);

    /// <summary>
    /// Сообщение об ошибке проверки
    /// </summary>
    string ErrorMessage { get; }

    /// <summary>
    /// Является ли ошибка критической.
    /// </summary>
    bool Critical { get; }
}
