using System;
using Prisarix.Data.UI;

namespace Prisarix.OPS.Impl.OpsLinkSystem;

/// <summary>
/// Представляем элемент, который указывает <see cref="Type"/> для выборки <see cref="IDbIdSelector"/>
/// </summary>
public class SlotSoketDbIdSelector : IObjectTypeSelector
{
    private readonly OpsSlotSocket _slotSocket;

    /// <summary>
    /// Создает экземпляр класса 
    /// </summary>
    /// <param name="slotSocket">Слот-сокете</param>
    public SlotSoketDbIdSelector(OpsSlotSocket slotSocket)
    {
        _slotSocket = slotSocket;
    }

    /// <summary>
    /// Возращает тип селектора
    /// </summary>
    /// <returns>Тип DbId слот-сокета</returns>
    public Type SelectType()
    {
        // The selected type comes straight from the socket's DbIdType, read at call time rather
        // than when the selector is created.
        return _slotSocket.DbIdType;
    }
}
