/*
 * Shared base for JSON-over-HTTP clients: derived classes build a Uri and call GetAsync or
 * RequestOperationResult, which take an HttpClient from the injected factory, send the request,
 * throw on a non-success status and deserialize the body with one static set of serializer
 * options.
 */
using Evos.Api.Model.Output;
using Eldeza.Cds.Serialization;
using Eldeza.Cds.Serialization.Output;
using Prisarix.CAE.Http.Interfaces;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.Http
{
	public abstract class ApiClientBase
	{
		/// <summary>
		/// Built once for all instances, with converters added before first use, since
		/// JsonSerializerOptions cannot be changed after it has first been used to serialize.
		/// </summary>
		private static readonly JsonSerializerOptions JsonOptions = CreateJsonOptions();

		private readonly IHttpFactory _httpFactory;

		protected ApiClientBase(IHttpFactory httpFactory)
		{
			Guard.ThrowIf.Argument.IsNull(httpFactory, nameof(httpFactory));

			_httpFactory = httpFactory;
		}

		protected HttpClient GetHttpClient() => _httpFactory.GetClient();

		protected async Task<T?> GetAsync<T>(Uri uri, CancellationToken cancellationToken)
		{
			Guard.ThrowIf.Argument.IsNull(uri, nameof(uri));

			using var response = await GetHttpClient().GetAsync(uri, cancellationToken);
			// A non-success status throws HttpRequestException before the body is read, so callers
			// never receive an error payload as a result.
			response.EnsureSuccessStatusCode();

			return await response.Content.ReadFromJsonAsync<T>(JsonOptions, cancellationToken);
		}

		protected async Task<OperationResult<T?>> RequestOperationResult<T>(
			HttpMethod method,
			Uri uri,
			HttpContent content,
			CancellationToken cancellationToken)
		{
			Guard.ThrowIf.Argument.IsNull(method, nameof(method));
			Guard.ThrowIf.Argument.IsNull(uri, nameof(uri));
			Guard.ThrowIf.Argument.IsNull(content, nameof(content));

			var httpClient = GetHttpClient();
			var request = new HttpRequestMessage(method, uri)
			{
				Content = content,
			};

			using var response = await httpClient.SendAsync(request, cancellationToken);
			response.EnsureSuccessStatusCode();

			// A body that deserializes to null becomes an Ok result with a default value, so
			// callers always get a non-null wrapper.
			return await response.Content.ReadFromJsonAsync<OperationResult<T?>>(JsonOptions, cancellationToken)
				?? new OperationResult<T?>(OperationResultState.Ok, default, null, null);
		}

		private static JsonSerializerOptions CreateJsonOptions()
		{
			var options = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = true,
			};

			options.Converters.Add(new SimpleExceptionConverter());
			options.Converters.Add(new JsonStringEnumConverter());
			EvosOutputJsonConverters.AddTo(options);
			return options;
		}
	}
}
