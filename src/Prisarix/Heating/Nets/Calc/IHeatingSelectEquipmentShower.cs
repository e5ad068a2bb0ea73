using System.Collections.Generic;
using Prisarix.CAE.Module.BuildingModel.IFaces;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Отображает форму выбора оборудования для тепловой сети.
/// </summary>
public interface IHeatingSelectEquipmentShower
{
    /// <summary>
    /// Отображает форму выбора оборудования.
    /// </summary>
    /// <param name="nets"> Расчетная модель тепловых сетей. </param>
    /// <param name="selectedNetwork"> Имя выбранной тепловой сети. </param>
    HeatingSelectEquipmentShowerResults ShowSelectEquipmentForm(List<IHeatingCalcNetwork> nets,
        string selectedNetwork = null);
}
