using Prisarix.CAE.Module.BuildingModel.IFaces;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Калькулятор тепловой сети.
/// </summary>
public interface IHeatingCalcNetworkCalculator
{
    /// <summary>
    /// Выполняет расчет тепловой сети.
    /// </summary>
    /// <param name="network">Результат расчетов тепловой сети.</param>
    void CalcNetwork(IHeatingCalcNetwork network);
}
