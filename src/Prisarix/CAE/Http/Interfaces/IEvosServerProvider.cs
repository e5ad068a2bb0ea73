using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Http.Interfaces;

/// <summary>
/// Selects which API client and server launcher to use; IsHttp switches between them.
/// </summary>
public interface IEvosServerProvider
{
    /// <summary>
    /// Если true - то вместо EvosApiClient и EvosServerLauncher are used EvosApiHttpClient and EvosCollabServerLauncherHttp wich uses http 
    /// </summary>
    bool IsHttp { get; set; }

    /// <summary>
    /// Признак того, что выполняются автотесты
    /// </summary>
    bool IsActiveEvosAutoTests { get; set; }

    /// <summary>
    /// Client picked according to IsHttp.
    /// </summary>
    IEvosApiClient EvosApiClient { get; }

    IEvosServerLauncher EvosServerLauncher { get; }

}
