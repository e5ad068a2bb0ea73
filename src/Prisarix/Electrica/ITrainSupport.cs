using Prisarix.SCS;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Объект, который может входить в шлейф (поезд): несколько потребителей, питаемых один от
    /// другого кабелем. Голова шлейфа - объект с отходящим кабелем, остальные подключены через
    /// входящие кабели (<see cref="ICableSupplyObject.CabelSlaves"/>).
    /// </summary>
    public interface ITrainSupport : ICableSupplyObject
    {
    }
}
