using Prisarix.Studio.Utils;

namespace Prisarix.API;

/// <summary>
/// Получатель уведомлений об ошибках.
/// </summary>
internal interface IErrorCallbackClient
{
    /// <summary>
    /// Обработчик ошибки.
    /// </summary>
    void OnError(ErrorInfo name);
}
