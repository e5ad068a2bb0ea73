using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Спрашивает у пользователя, можно ли выполнить действие внешней программы.
/// </summary>
public interface ICallConfirmation
{
    /// <summary>
    /// Спрашивает разрешение на действие внешней программы.
    /// </summary>
    /// <param name="request">Запрос, описывающий действие.</param>
    bool Confirm(BridgeRequest request);
}
