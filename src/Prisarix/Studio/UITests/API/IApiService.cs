namespace Prisarix.Studio.UITests.API;

/// <summary>
/// Запускает программный интерфейс студии для внешних клиентов (автотестов).
/// </summary>
public interface IApiService
{
    /// <summary>
    /// Запустить программный интерфейс
    /// </summary>
    void Start();
}
