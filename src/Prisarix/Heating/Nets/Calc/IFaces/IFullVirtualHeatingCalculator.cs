using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Calc.IFaces;

/// <summary>
/// Расчет параметров тепловой сети по виртуальной модели.
/// </summary>
public interface IFullVirtualHeatingCalculator
{
    /// <summary>
    /// Расчет всех тепловых сетей виртуальной модели, разбиение на циркуляционные кольца.
    /// </summary>
    IReadOnlyCollection<IHeatingCalcNetwork> CalcNet();
}
