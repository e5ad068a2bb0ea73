using System.Collections.ObjectModel;
using Prisarix.Acad;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Выполняет расчет тепловой сети.
/// </summary>
public interface IFullHeatingCalculator
{
    /// <summary>
    /// Выполняет расчет.
    /// </summary>
    /// <param name="heatingNet">Тепловая сеть.</param>
    ReadOnlyCollection<IHeatingCalcNetwork> CalcNet(IAcadNet heatingNet);
}
