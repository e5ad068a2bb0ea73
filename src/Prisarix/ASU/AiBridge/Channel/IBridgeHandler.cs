using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Выполняет один запрос внешней программы.
/// </summary>
public interface IBridgeHandler
{
    /// <summary>
    /// Выполняет запрос и возвращает ответ.
    /// </summary>
    /// <param name="request">Принятый запрос.</param>
    /// <param name="confirmation">Подтверждение у пользователя; <see langword="null"/>, если для инструмента оно не предусмотрено.</param>
    BridgeResponse Handle(BridgeRequest request, ICallConfirmation? confirmation);
}
