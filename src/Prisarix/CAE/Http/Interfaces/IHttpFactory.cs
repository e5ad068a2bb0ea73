/*
 * Contract that hands out an HttpClient to callers.
 */
using System.Net.Http;

namespace Prisarix.CAE.Http.Interfaces;

public interface IHttpFactory
{
    HttpClient GetClient();
}
