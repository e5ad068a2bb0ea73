namespace Prisarix.CAE.Db.Evos.Interface;

/// <summary>
/// Starts the HTTP server of the exchange API as a separate process when it does not answer yet.
/// </summary>
public interface IHttpEvosServerLauncher : IEvosServerLauncher
{
}
