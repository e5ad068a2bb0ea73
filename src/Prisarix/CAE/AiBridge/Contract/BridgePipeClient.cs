/*
 * Sends one request over a named pipe and reads one line back. The pipe name and two timeouts are
 * fixed at construction, and ForCurrentUser takes them from BridgeContract and the product's pipe
 * name for the current user's key. SendAsync connects within the connect timeout, then writes the
 * serialized request and reads one reply line under a deadline linked to the caller's token.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
/// The relay's side of the wire: one request and one line back, the way
/// <see cref="BridgeContract"/> defines it. Errors keep their full meaning for the relay to
/// turn into tool answers.
/// </summary>
public sealed class BridgePipeClient {
    readonly string _pipeName;
    readonly TimeSpan _connectTimeout;
    readonly TimeSpan _responseTimeout;

    public BridgePipeClient(string pipeName, TimeSpan connectTimeout, TimeSpan responseTimeout) {
        ThrowIf.Argument.IsNull(pipeName, nameof(pipeName));
        _pipeName = pipeName;
        _connectTimeout = connectTimeout;
        _responseTimeout = responseTimeout;
    }

    /// <summary>The relay's own user, which the host's pipe also admits.</summary>
    public static BridgePipeClient ForCurrentUser(BridgeProduct product) {
        ThrowIf.Argument.IsNull(product, nameof(product));
        return new BridgePipeClient(
            product.PipeNameFor(BridgeContract.CurrentUserKey()),
            BridgeContract.ConnectTimeout,
            BridgeContract.ResponseTimeout);
    }

    /// <summary>Throws <see cref="BridgeUnavailableException"/> when no host answers.</summary>
    public async Task<BridgeResponse> SendAsync(
        BridgeRequest request, CancellationToken cancellationToken) {
        ThrowIf.Argument.IsNull(request, nameof(request));
        using NamedPipeClientStream pipe = new(
            ".", _pipeName, PipeDirection.InOut,
            PipeOptions.Asynchronous);
        try {
            // The timeout is cast to whole milliseconds, so any fraction is dropped; a timeout
            // here becomes BridgeUnavailableException, which keeps "no host" apart from a host
            // that is slow to answer.
            await pipe.ConnectAsync((int)_connectTimeout.TotalMilliseconds, cancellationToken)
                .ConfigureAwait(false);
        } catch (TimeoutException exception) {
            throw new BridgeUnavailableException("No bridge answers on pipe " + _pipeName, exception);
        }

        using CancellationTokenSource deadline =
            CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        // One deadline covers the write and the read together, not each step separately.
        deadline.CancelAfter(_responseTimeout);
        try {
            await LineFraming.WriteLineAsync(
                pipe, BridgeJson.Serialize(request), deadline.Token).ConfigureAwait(false);
            string line = await LineFraming.ReadLineAsync(pipe, deadline.Token).ConfigureAwait(false);
            // A null line means the host closed the pipe before sending anything.
            return line != null
                ? BridgeJson.Deserialize<BridgeResponse>(line)
                : throw new IOException("The bridge closed the connection without an answer");
        } catch (OperationCanceledException exception) when (!cancellationToken.IsCancellationRequested) {
            // The filter lets the caller's own cancellation pass through unchanged; only an
            // expired deadline turns into a TimeoutException, for example after 60 s with the
            // default response timeout.
            throw new TimeoutException(
                $"The bridge did not answer in {_responseTimeout.TotalSeconds} s", exception);
        }
    }
}
