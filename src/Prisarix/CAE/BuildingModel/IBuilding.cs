using System.Collections.Generic;

namespace Prisarix.CAE.BuildingModel;

public interface IBuilding : IProcessModelProvider
{
    /// <summary>
    /// Номер здания.
    /// </summary>
    int Number { get; }

    /// <summary>
    /// Элементы здания.
    /// </summary>
    IReadOnlyList<IFloor> Floors { get; }
}
