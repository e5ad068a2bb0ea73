using Prisarix.CAE.Http.Interfaces;
using Prisarix.Utils;
using System;
using System.Net.Http;

namespace Prisarix.CAE.http
{
	/// <summary>
	/// Shares one HttpClient per factory instance. Creation is lazy and has no lock, so concurrent
	/// first calls may each build a client.
	/// </summary>
	[Component]
	public sealed class HttpFactory : IHttpFactory
	{
		private HttpClient? _httpClient;

		private HttpClient CreateHttpClient()
		{
			// net48 has no SocketsHttpHandler (nor its connection lifetime and connect timeout);
			// HttpClientHandler keeps the limit of connections per server.
			var handler = new HttpClientHandler
			{
				MaxConnectionsPerServer = 20,
			};

			return new HttpClient(handler)
			{
				Timeout = TimeSpan.FromSeconds(600),
			};
		}

		public HttpClient GetClient()
		{
			return _httpClient ?? (_httpClient = CreateHttpClient());
		}
	}
}
