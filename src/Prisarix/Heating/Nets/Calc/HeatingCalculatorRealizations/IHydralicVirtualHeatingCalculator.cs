using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;

/// <summary>
/// Гидравлический расчет на виртуальной модели.
/// </summary>
public interface IHydralicVirtualHeatingCalculator
{
    /// <summary>
    /// Расчет всех тепловых сетей виртуальной модели, разбиение на циркуляционные кольца.
    /// Гидравлический расчет.
    /// </summary>
    IReadOnlyCollection<IHeatingCalcNetwork> CalcNet();
}
