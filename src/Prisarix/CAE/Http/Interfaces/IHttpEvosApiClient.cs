namespace Prisarix.CAE.Http.Interfaces;

/// <summary>
/// The client of the exchange API served by a separate HTTP server process.
/// </summary>
public interface IHttpEvosApiClient : IEvosApiClient
{
}
