using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Collections.Immutable;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Hosting;

namespace Prisarix.AgentChat.Models.GigaChat;

/// <summary>
/// Keeps one access token per GigaChat key.
/// </summary>
/// <remarks>
/// <para>A key is tried with each scope its credentials might belong to, starting with the
/// one that worked last.</para>
/// <para>The token is kept in memory and used until shortly before it expires.</para>
/// </remarks>
internal sealed class GigaChatSignIn
{
    /// <summary>
    /// The scopes a key may belong to: personal, business and corporate.
    /// </summary>
    private static readonly ImmutableArray<string> Scopes =
        ImmutableArray.Create("GIGACHAT_API_PERS", "GIGACHAT_API_B2B", "GIGACHAT_API_CORP");

    /// <summary>
    /// What we call ourselves to GigaChat.
    /// </summary>
    private const string UserAgent = "Prisarix.AgentChat";

    /// <summary>
    /// How long before its expiry a token is no longer used.
    /// </summary>
    private static readonly TimeSpan RefreshMargin = TimeSpan.FromMinutes(1);

    /// <summary>
    /// The token answers come in both kinds: seconds since 1970 and the milliseconds of the
    /// same moment, and which is which is only settled by an order of magnitude.
    /// </summary>
    private const long MillisecondsFrom = 10_000_000_000;

    private readonly HttpClient _httpClient;
    private readonly Uri _authAddress;
    private readonly IApiKeySource _keys;
    private readonly IClock _clock;
    private readonly TimeSpan _pause;
    private readonly int _retries;

    private Session? _session;
    private string? _scope;
    private Task<Session>? _signingIn;

    public GigaChatSignIn(
        HttpClient httpClient,
        Uri authAddress,
        string providerId,
        IApiKeySource keys,
        IClock clock,
        TimeSpan pause,
        int retries)
    {
        Guard.ThrowIf.Argument.IsNull(httpClient);
        Guard.ThrowIf.Argument.IsNull(authAddress);
        Guard.ThrowIf.Argument.IsNull(providerId);
        Guard.ThrowIf.Argument.IsNull(keys);
        Guard.ThrowIf.Argument.IsNull(clock);

        _httpClient = httpClient;
        _authAddress = authAddress;
        _keys = keys;
        _clock = clock;
        _pause = pause;
        _retries = retries;
        ProviderId = providerId;
    }

    /// <summary>
    /// The provider's identifier.
    /// </summary>
    public string ProviderId { get; }

    /// <summary>
    /// Returns the token of the current key, signing in if no token is at hand or the one
    /// that is, is about to expire.
    /// </summary>
    public async Task<string> GetTokenAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        string? key = _keys.GetKey(ProviderId);
        if (string.IsNullOrEmpty(key))
            throw new ModelProviderException($"No API key is set for provider '{ProviderId}'.");

        ModelHttp.CheckKey(ProviderId, key);

        Session? session = _session;
        // A session signed in with another key is not reused, so switching keys forces a fresh
        // sign-in even before the old token expires.
        if (session is not null && session.IsValidFor(key, _clock.Now))
            return session.Token;

        // Callers arriving while a sign-in is under way share its task instead of starting their
        // own; a completed task, failed or not, is replaced so a failure is not handed out again.
        Task<Session>? signingIn = _signingIn;
        if (signingIn is null || signingIn.IsCompleted)
        {
            signingIn = SignInAsync(key);
            _signingIn = signingIn;
        }

        // Cancellation only stops this caller's wait; the shared sign-in keeps running for the
        // others, which is why it is started without a token.
        return (await signingIn.WaitAsync(cancellationToken).ConfigureAwait(false)).Token;
    }

    /// <summary>
    /// Forgets the given token if it is the current one, so that the next call signs in
    /// again. Asking it a second time is a no-op.
    /// </summary>
    public void Reject(string token)
    {
        Guard.ThrowIf.Argument.IsNull(token);

        Session? session = _session;
        if (session is not null && string.Equals(session.Token, token, StringComparison.Ordinal))
            _session = null;
    }

    /// <summary>
    /// Sends the request, signing in first, and again once on the spot if GigaChat says the
    /// token is no use.
    /// </summary>
    /// <remarks>
    /// It is left to the caller to return the answer when it is a success.
    /// </remarks>
    /// <param name="createRequest">
    /// Creates a fresh request for every attempt, with a body that can be sent again.
    /// </param>
    public async Task<HttpResponseMessage> SendAsync(
        Func<HttpRequestMessage> createRequest,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(createRequest);

        string token = await GetTokenAsync(cancellationToken).ConfigureAwait(false);
        HttpResponseMessage response =
            await SendWithTokenAsync(createRequest, token, cancellationToken).ConfigureAwait(false);

        // Only 401 leads to a second attempt; any other status, success or error, goes back to the
        // caller as it is.
        if (response.StatusCode != HttpStatusCode.Unauthorized)
            return response;

        response.Dispose();
        // Forgetting the refused token makes the next call sign in rather than return the same
        // token from memory.
        Reject(token);

        // The second attempt's answer is returned whatever its status, so a second 401 is never
        // retried.
        string fresh = await GetTokenAsync(cancellationToken).ConfigureAwait(false);
        return await SendWithTokenAsync(createRequest, fresh, cancellationToken)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Reads the error body of an answer whose status is an error one, hiding the token
    /// from the report.
    /// </summary>
    public async Task<ModelProviderException> ReadErrorAsync(
        HttpResponseMessage response,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(response);

        ModelProviderException exception =
            await ModelHttp.ReadErrorAsync(response, _keys.GetKey(ProviderId), cancellationToken)
                .ConfigureAwait(false);

        Session? session = _session;
        // The session may have changed since the request was sent, so only the current token is
        // hidden.
        return session is null ? exception : exception.Hiding(session.Token, "[token]");
    }

    /// <summary>
    /// Tells whether the scope has been rejected, making the next one worth trying.
    /// </summary>
    private static bool IsScopeRejected(HttpStatusCode status)
    {
        // A 4xx other than 429 means this scope will not take the key; 429 and 5xx say nothing
        // about the scope and end the attempt.
        return status is >= (HttpStatusCode)400 and < (HttpStatusCode)500
            and not (HttpStatusCode)429;
    }

    /// <summary>
    /// Sends the request, putting the given token in it.
    /// </summary>
    private async Task<HttpResponseMessage> SendWithTokenAsync(
        Func<HttpRequestMessage> createRequest,
        string token,
        CancellationToken cancellationToken)
    {
        using HttpRequestMessage request = createRequest();
        request.Headers.TryAddWithoutValidation("Authorization", $"Bearer {token}");
        request.Headers.TryAddWithoutValidation("User-Agent", UserAgent);

        return await ModelHttp.SendAsync(_httpClient, request, ProviderId, cancellationToken)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Signs in with the given key, recording the session for it.
    /// </summary>
    private async Task<Session> SignInAsync(string key)
    {
        string? preferred = _scope;
        // The scope that worked last goes first, so an account seldom pays for the rejected scopes
        // again; for example PERS, B2B, CORP with B2B last good becomes B2B, PERS, CORP.
        ImmutableArray<string> scopes = preferred is null
            ? Scopes
            : Scopes.Remove(preferred).Insert(0, preferred);

        for (int index = 0; index < scopes.Length; index++)
        {
            if (index > 0)
            {
                // The pause falls between scopes, never before the first one.
                await _clock.DelayAsync(_pause, CancellationToken.None).ConfigureAwait(false);
            }

            using HttpResponseMessage response =
                await SendSignInAsync(key, scopes[index]).ConfigureAwait(false);

            if (response.IsSuccessStatusCode)
            {
                Session session = await ReadSessionAsync(response, key).ConfigureAwait(false);
                // The scope is only remembered after its token could be read, so a bad answer does
                // not reorder the next attempt.
                _scope = scopes[index];
                _session = session;
                return session;
            }

            // The last scope's refusal is reported as the service's own error rather than the
            // generic message below.
            if (index == scopes.Length - 1 || !IsScopeRejected(response.StatusCode))
                throw await ModelHttp.ReadErrorAsync(response, key, CancellationToken.None)
                    .ConfigureAwait(false);
        }

        throw new ModelProviderException($"Provider '{ProviderId}' rejected the API key.");
    }

    /// <summary>
    /// Sends the sign-in request, trying again after a pause while the servers are busy.
    /// </summary>
    private async Task<HttpResponseMessage> SendSignInAsync(string key, string scope)
    {
        for (int retry = 0; ; retry++)
        {
            using HttpRequestMessage request = CreateSignInMessage(key, scope);
            HttpResponseMessage response =
                await ModelHttp.SendAsync(_httpClient, request, ProviderId, CancellationToken.None)
                    .ConfigureAwait(false);

            // With retries set to 2 a busy server is asked up to three times, with a pause after
            // each of the first two 429 answers.
            if (response.StatusCode != (HttpStatusCode)429 || retry == _retries)
                return response;

            response.Dispose();
            await _clock.DelayAsync(_pause, CancellationToken.None).ConfigureAwait(false);
        }
    }

    private HttpRequestMessage CreateSignInMessage(string key, string scope)
    {
        HttpRequestMessage request = new(HttpMethod.Post, _authAddress)
        {
            Content = new FormUrlEncodedContent(
                new KeyValuePair<string, string>[] { new("scope", scope) })
        };

        request.Headers.TryAddWithoutValidation("Authorization", $"Basic {key}");
        // Each request gets its own identifier, including each retry.
        request.Headers.TryAddWithoutValidation("RqUID", Guid.NewGuid().ToString());
        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        request.Headers.TryAddWithoutValidation("User-Agent", UserAgent);

        return request;
    }

    /// <summary>
    /// Reads the token and its moment of expiry from the sign-in answer.
    /// </summary>
    private async Task<Session> ReadSessionAsync(HttpResponseMessage response, string key)
    {
        string text;
        try
        {
            text = await response.Content.ReadAsStringAsync(CancellationToken.None)
                .ConfigureAwait(false);
        }
        catch (Exception exception) when (exception is HttpRequestException or IOException)
        {
            throw new ModelProviderException(
                $"The connection to provider '{ProviderId}' failed: {exception.Message}",
                exception);
        }

        try
        {
            JsonNode? document = JsonNode.Parse(text);

            string? token = document?["access_token"]?.GetValue<string>();
            long? expiresAt = document?["expires_at"]?.GetValue<long>();

            if (string.IsNullOrEmpty(token) || expiresAt is null)
                throw new ModelProviderException(
                    $"Provider '{ProviderId}' returned no access token.");

            // Values under ten billion are taken as seconds; ten billion seconds is past the year
            // 2286, while milliseconds of any current moment exceed it, so the two ranges do not
            // overlap.
            DateTimeOffset moment = expiresAt.Value < MillisecondsFrom
                ? DateTimeOffset.FromUnixTimeSeconds(expiresAt.Value)
                : DateTimeOffset.FromUnixTimeMilliseconds(expiresAt.Value);

            return new Session(key, token, moment);
        }
        catch (Exception exception)
            when (exception is JsonException or InvalidOperationException
                or FormatException or ArgumentOutOfRangeException)
        {
            throw new ModelProviderException(
                $"Provider '{ProviderId}' returned an unreadable access token.",
                exception);
        }
    }

    /// <summary>
    /// A token together with the key it is good for and the moment it stops being good.
    /// </summary>
    private sealed class Session
    {
        private readonly string _key;
        private readonly DateTimeOffset _expiresAt;

        public Session(string key, string token, DateTimeOffset expiresAt)
        {
            Guard.ThrowIf.Argument.IsNull(key);
            Guard.ThrowIf.Argument.IsNull(token);

            _key = key;
            Token = token;
            _expiresAt = expiresAt;
        }

        public string Token { get; }

        /// <summary>
        /// Tells whether the token is still good with the given key at the given moment.
        /// </summary>
        public bool IsValidFor(string key, DateTimeOffset now)
        {
            Guard.ThrowIf.Argument.IsNull(key);

            // A token expiring at 12:00 stops being used at 11:59, so a request does not set out
            // with a token about to lapse.
            return string.Equals(_key, key, StringComparison.Ordinal)
                && now < _expiresAt - RefreshMargin;
        }
    }
}
