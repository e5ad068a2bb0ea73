namespace Prisarix.CAE.IFaces;

/// <summary>
/// Управляет кешированной информацией о наличии интернет-соединения с сервером ЭТНМ
/// </summary>
public interface ICheckInternetConnectionService
{

    /// <summary>
    /// Запускает проверку доступности серверов с ТС-СУ.
    /// </summary>
    void StartChecking();

    /// <summary>
    /// Результат доступа к серверу ТС-СУ
    /// </summary>
    /// <returns>true - сервер доступен, false - сервер недоступен</returns>
    bool IsEtnmSupported { get; }
}
