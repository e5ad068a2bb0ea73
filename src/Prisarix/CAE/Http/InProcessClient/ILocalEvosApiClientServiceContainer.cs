using Microsoft.Extensions.DependencyInjection;

namespace Prisarix.CAE.Http.InProcessClient;

/// <summary>
/// Контейнер для сервиса IEvosApiClient, который используется в InProcess
/// Содержит флаг, который показывает, для каких целей используется InProcess
/// </summary>
public interface ILocalEvosApiClientServiceContainer
{
    /// <summary>
    /// Признак того, что выполняются автотесты
    /// </summary>
    bool IsActiveEvosAutoTests { get; set; }

    /// <summary>
    /// создает scope - см. 
    /// https://learn.microsoft.com/ru-ru/dotnet/core/extensions/dependency-injection
    /// </summary>
    IServiceScope CreateScope();
}
