namespace Prisarix.API;

/// <summary>
/// Сервис сообщений об ошибках.
/// </summary>
internal interface IErrorCallbackService
{
    /// <summary>
    /// Подписывает клиента на сообщения об ошибках.
    /// </summary>
    void SubscribeClient();
}
