using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// HTTP helpers shared by the model clients: key validation and SSE reading.
/// </summary>
internal static class ModelHttp
{
    /// <summary>
    /// Rejects keys that cannot be sent as a header value.
    /// </summary>
    /// <param name="provider">
    /// The name of the provider, used in the message.
    /// </param>
    /// <param name="key">
    /// The API key to check.
    /// </param>
    public static void CheckKey(string provider, string key)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));

        // Only printable ASCII from '!' to '~' is allowed; spaces, control characters and anything
        // non-ASCII would make the header value invalid. An empty key passes this check.
        if (key.Any((char character) => character < '!' || character > '~'))
        {
            throw new ModelProviderException(
                $"The API key for provider '{provider}' contains characters that are not allowed.");
        }
    }

    /// <summary>
    /// Sends a request, translating the failures the library promises into
    /// <see cref="ModelProviderException"/>. The response headers are read as
    /// soon as they arrive, so a server that never answers fails here instead
    /// of hanging forever, and a failure while writing the request body is
    /// translated as well.
    /// </summary>
    /// <param name="httpClient">
    /// The http client to use.
    /// </param>
    /// <param name="message">
    /// The request to send. It is consumed by this call.
    /// </param>
    /// <param name="provider">
    /// The name of the provider, used in the messages.
    /// </param>
    /// <param name="cancellationToken">
    /// Passed to the send.
    /// </param>
    public static async Task<HttpResponseMessage> SendAsync(
        HttpClient httpClient,
        HttpRequestMessage message,
        string provider,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(httpClient, nameof(httpClient));
        Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

        try
        {
            return await httpClient
                .SendAsync(message, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
                .ConfigureAwait(false);
        }
        catch (HttpRequestException exception)
        {
            throw ConnectionFailed(exception, provider, cancellationToken);
        }
        catch (OperationCanceledException exception) when (
            !cancellationToken.IsCancellationRequested)
        {
            // The client's timeout elapsed: the server said nothing at all.
            throw ModelProviderException.Transient(
                $"Provider '{provider}' did not answer in time.", exception);
        }
    }

    /// <summary>
    /// Reads a failed response into an exception that names the provider,
    /// extracts its message and recognizes the errors worth retrying.
    /// </summary>
    /// <param name="response">
    /// The failed response.
    /// </param>
    /// <param name="key">
    /// The API key of the request, to censor if the service echoes it.
    /// </param>
    /// <param name="cancellationToken">
    /// Passed to the content read.
    /// </param>
    public static async Task<ModelProviderException> ReadErrorAsync(
        HttpResponseMessage response,
        string key,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(response, nameof(response));

        string content;

        try
        {
            content = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (Exception exception) when (exception is HttpRequestException or IOException)
        {
            // The body is only a bonus: the status code decides.
            content = "";
        }

        // The delay from the Retry-After header is passed on only when it is given as a duration;
        // a date form leaves it null.
        return ModelProviderException.FromErrorBody(
            (int) response.StatusCode, content, key, response.Headers.RetryAfter?.Delta);
    }

    /// <summary>
    /// Reads a response as a stream of model events, until the provider ends
    /// the stream.
    /// </summary>
    /// <param name="response">
    /// The answered, successful response.
    /// </param>
    /// <param name="provider">
    /// The name of the provider, used in the errors.
    /// </param>
    /// <param name="parser">
    /// The provider's event protocol.
    /// </param>
    /// <param name="idleTimeout">
    /// The longest the provider may send nothing.
    /// </param>
    /// <param name="cancellationToken">
    /// Passed to the reading.
    /// </param>
    public static async IAsyncEnumerable<ModelEvent> ReadModelEventsAsync(
        HttpResponseMessage response,
        string provider,
        IModelStreamParser parser,
        TimeSpan idleTimeout,
        [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(response, nameof(response));
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(parser, nameof(parser));

        await foreach (ServerSentEvent serverEvent in ReadEventsAsync(
            response, provider, idleTimeout, cancellationToken).ConfigureAwait(false))
        {
            ModelEvent? modelEvent = parser.Apply(serverEvent);

            if (modelEvent is not null)
            {
                yield return modelEvent;
            }

            // Some protocols end with an explicit marker; reading stops there, and Complete below
            // builds the reply.
            if (parser.IsDone)
            {
                break;
            }
        }

        // Reached when the parser said it was done or the body ended; the parser builds the reply,
        // or reports a stream that ended before its message was complete.
        ModelEvent? finalEvent = parser.Complete();

        if (finalEvent is not null)
        {
            yield return finalEvent;
        }
    }

    private static async IAsyncEnumerable<ServerSentEvent> ReadEventsAsync(
        HttpResponseMessage response,
        string provider,
        TimeSpan idleTimeout,
        [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        // Cancelling disposes the response, which aborts a pending read on the body; the read then
        // throws and is turned into OperationCanceledException by ConnectionFailed, since the
        // token is cancelled by then.
        using CancellationTokenRegistration releaseResponse = cancellationToken.Register(response.Dispose);

        using IdleWatch watch = new(response, idleTimeout);

        Stream body = await OpenBodyAsync(response, provider, cancellationToken).ConfigureAwait(false);

        using StreamReader reader = new(body, System.Text.Encoding.UTF8);

        // Every line read restarts the idle timer, so the timeout measures silence between lines,
        // not the length of the whole answer.
        ServerSentEventReader events = new(reader, watch.Restart);

        while (true)
        {
            ServerSentEvent? serverEvent;

            try
            {
                serverEvent = await events.ReadAsync().ConfigureAwait(false);
            }
            catch (Exception exception) when (
                exception is HttpRequestException or IOException or ObjectDisposedException)
            {
                // A read failure after the timer fired is reported as idle silence; if the caller
                // cancelled as well, cancellation wins.
                if (watch.HasFired && !cancellationToken.IsCancellationRequested)
                {
                    throw ModelProviderException.Transient(
                        $@"Provider '{provider
                        }' sent nothing for {idleTimeout.TotalSeconds.ToString(
                            System.Globalization.CultureInfo.InvariantCulture)} s.", exception);
                }

                throw ConnectionFailed(exception, provider, cancellationToken);
            }

            if (serverEvent is null)
            {
                // Disposing the response on cancellation can make the body look like a clean end
                // of stream, so cancellation is checked before treating it as a normal end.
                cancellationToken.ThrowIfCancellationRequested();

                yield break;
            }

            // Checked again before each event so that an event read just as the caller cancelled
            // is not handed out.
            cancellationToken.ThrowIfCancellationRequested();

            yield return serverEvent;
        }
    }

    private static async Task<Stream> OpenBodyAsync(
        HttpResponseMessage response,
        string provider,
        CancellationToken cancellationToken)
    {
        try
        {
            return await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (Exception exception) when (
            exception is HttpRequestException or IOException or ObjectDisposedException)
        {
            throw ConnectionFailed(exception, provider, cancellationToken);
        }
    }

    private static Exception ConnectionFailed(
        Exception exception, string provider, CancellationToken cancellationToken)
    {
        // Any transport failure after the caller cancelled is a consequence of the cancellation,
        // not a provider fault, so it is reported as a cancellation.
        if (cancellationToken.IsCancellationRequested)
        {
            return new OperationCanceledException("The answer was cancelled.", exception, cancellationToken);
        }

        return ModelProviderException.Transient(
            $"The connection to provider '{provider}' failed: {exception.Message}", exception);
    }

    /// <summary>
    /// Disposes the response when the provider stays silent longer than the timeout; HasFired tells
    /// that case apart from other connection failures.
    /// </summary>
    private sealed class IdleWatch : Disposable
    {
        private readonly CancellationTokenRegistration _registration;
        private readonly TimeSpan _timeout;
        private readonly CancellationTokenSource _timer = new();

        public IdleWatch(HttpResponseMessage response, TimeSpan timeout)
        {
            Guard.ThrowIf.Argument.IsNull(response, nameof(response));

            _timeout = timeout;
            // When the idle timer fires it disposes the response, so a read blocked on a silent
            // server fails with an IO or disposal error instead of waiting forever.
            _registration = _timer.Token.Register(response.Dispose);

            // Started in the constructor so the silence before the first line, including opening
            // the body, is also limited.
            Restart();
        }

        public bool HasFired => _timer.IsCancellationRequested;

        public void Restart()
        {
            // Each call pushes the deadline back to a full timeout from now.
            _timer.CancelAfter(_timeout);
        }

        protected override void FreeManagedResources()
        {
            _registration.Dispose();
            _timer.Dispose();
        }
    }
}
