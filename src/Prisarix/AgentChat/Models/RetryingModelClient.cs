using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Prisarix.AgentChat.Hosting;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// Wraps another <see cref="IModelClient"/> and retries a model invocation on a transient
/// failure, as long as no event of the response has been passed on to the caller yet.
/// A failure after that point is surfaced as it is. A cancelled request is never retried.
/// </summary>
internal sealed class RetryingModelClient : IModelClient
{
    private readonly IModelClient _inner;
    private readonly RequestRetryOptions _options;
    private readonly IClock _clock;
    private readonly IChatLog _log;

    public RetryingModelClient(IModelClient inner, RequestRetryOptions options, IClock clock, IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(inner);
        Guard.ThrowIf.Argument.IsNull(options);
        Guard.ThrowIf.Argument.IsNull(clock);
        Guard.ThrowIf.Argument.IsNull(log);

        _inner = inner;
        _options = options;
        _clock = clock;
        _log = log;
    }

    public async IAsyncEnumerable<ModelEvent> StreamAsync(
        ModelRequest request, [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        int retryCount = 0;
        while (true)
        {
            TimeSpan delay;
            // Set once the first event is yielded. After that the catch filter no longer matches,
            // so a later failure propagates.
            bool streamed = false;
            // Each attempt gets a fresh enumerator, so a retry restarts the inner stream from the
            // beginning.
            IAsyncEnumerator<ModelEvent> events = _inner.StreamAsync(request, cancellationToken).GetAsyncEnumerator(cancellationToken);
            try
            {
                while (true)
                {
                    // An error after the stream has begun to be consumed cannot be rewound, and a
                    // non-retryable error is the caller's problem — both surface as they are.
                    try
                    {
                        if (!await events.MoveNextAsync().ConfigureAwait(false))
                        {
                            yield break;
                        }
                    }
                    catch (ModelProviderException ex) when (!streamed && !cancellationToken.IsCancellationRequested && _options.FindPause(retryCount, ex) is { } pause)
                    {
                        // The pause uses the count before it is incremented, so the first retry is
                        // computed with zero.
                        delay = pause;
                        break;
                    }

                    streamed = true;
                    yield return events.Current;
                }
            }
            finally
            {
                // The failed attempt is disposed before the wait. This also runs when the caller
                // stops enumerating early.
                await events.DisposeAsync().ConfigureAwait(false);
            }

            // The caller is told of the retry before the wait: the retry number, counting retries
            // only, and the attempts left, this one included.
            yield return new RequestRetry(retryCount + 1, _options.Retries - retryCount);

            // A zero or negative delay retries immediately and logs nothing.
            if (delay > TimeSpan.Zero)
            {
                _log.Write($"Request failed transiently; retrying after {(delay.TotalSeconds < 1 ? $"{delay.TotalMilliseconds:F0}ms" : $"{delay.TotalSeconds:F1}s")}");
                // Cancellation during the wait throws out of the iterator instead of starting
                // another attempt.
                await _clock.DelayAsync(delay, cancellationToken).ConfigureAwait(false);
            }

            // This counts retries already made. It is passed to Retryable so the options can cap
            // how many attempts happen.
            retryCount++;
        }
    }
}
