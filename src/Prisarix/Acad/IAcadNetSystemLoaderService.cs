using System;

namespace Prisarix.Acad;

/// <summary>
/// Интерфейс вызова событий развертывания системы на стороне .net.
/// </summary>
public interface IAcadNetSystemLoaderService
{
    /// <summary>
    /// Возникает перед запуском .net менеджера автоматизации.
    /// </summary>
    event Action DeployNetSystem;

    /// <summary>
    /// Вызывается событие <see cref="DeployNetSystem"/>.
    /// </summary>
    void OnDeployNetSystem();
}
