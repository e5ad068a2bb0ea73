namespace Prisarix.Heating.Nets.Calc;

using Prisarix.CAE.Module.BuildingModel.IFaces;

/// <summary>
/// Построитель ориентированного графа.
/// </summary>
public interface IHeatingOrientedGraphBuilder
{
    /// <summary>
    /// Построить ориентированный граф.
    /// </summary>
    /// <param name="network">Тепловая сеть.</param>
    /// <param name="building">Модель здания.</param>
    HtOrientedGraphResult Build(IHeatingCalcNetwork network, IBuildingModelBuilding building);
}
