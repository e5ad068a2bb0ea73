/*
 * Serves bridge requests over a named pipe, one request per connection. The constructor starts
 * Instances listening loops on the thread pool. Each loop creates a pipe instance, waits for a
 * client, reads one line, answers it, writes one line back and then starts over. Lines are parsed
 * here and passed to the handle callback, while text that is not valid JSON is answered directly.
 * Disposing cancels the shared token, which stops the loops.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Scaffolding;
using Guard;
using Prisarix.CAE.AiBridge.Contract;
namespace Prisarix.ASU.AiBridge
{
    public sealed class PipeBridgeServer : Disposable
    {
        public static TimeSpan RetryDelay { get; } = TimeSpan.FromSeconds(1);
        /// <summary>
        /// Used both as the number of listening loops and as the pipe's maximum instance count, so
        /// each loop can hold its own instance at the same time.
        /// </summary>
        public const int Instances = 4;
        private readonly string _pipeName;
        private readonly Func<BridgeRequest, Task<BridgeResponse>> _handle;
        private readonly Action<Exception> _logError;
        /// <summary>
        /// The current user's SID is read once and reused in every pipe's access rules.
        /// </summary>
        private readonly SecurityIdentifier _user = BridgeContract.CurrentUser();
        private readonly CancellationTokenSource _stop = new();
        public PipeBridgeServer(string pipeName, Func<BridgeRequest, Task<BridgeResponse>> handle, Action<Exception> logError)
        {
            ThrowIf.Argument.IsNull(pipeName);
            ThrowIf.Argument.IsNull(handle);
            ThrowIf.Argument.IsNull(logError);
            _pipeName = pipeName;
            _handle = handle;
            _logError = logError;
            for (var i = 0; i < Instances; i++)
            {
                // The loop tasks are not awaited or kept; Dispose stops them through the token.
                _ = Task.Run(() => ListenAsync(_stop.Token));
            }
        }
        protected override void FreeManagedResources()
        {
            _stop.Cancel();
        }
        private async Task ListenAsync(CancellationToken stop)
        {
            // An error sets failing, and a client connecting clears it. While failing is set, each
            // attempt first waits RetryDelay, and only the first error of a run is logged. A pipe
            // that keeps failing therefore writes one log entry, not one every second.
            var failing = false;
            while (!stop.IsCancellationRequested)
            {
                try
                {
                    if (failing)
                    {
                        await Task.Delay(RetryDelay, stop).ConfigureAwait(false);
                    }
                    // Disposing the pipe at the end of each pass closes the connection; the next
                    // pass creates a fresh instance.
                    using var pipe = CreatePipe();
                    await pipe.WaitForConnectionAsync(stop).ConfigureAwait(false);
                    failing = false;
                    await ServeAsync(pipe, stop).ConfigureAwait(false);
                }
                catch (OperationCanceledException) when (stop.IsCancellationRequested)
                {
                    // Cancellation ends the loop only when it comes from stop. Any other
                    // OperationCanceledException counts as a failure and is retried.
                    break;
                }
                catch (Exception ex)
                {
                    if (!failing)
                    {
                        _logError(ex);
                    }
                    failing = true;
                }
            }
        }
        private async Task ServeAsync(Stream pipe, CancellationToken stop)
        {
            // Every outcome returns to ListenAsync, which disposes the pipe and listens again. IO,
            // framing and cancellation errors end the connection without a log entry; other errors
            // are logged.
            try
            {
                var line = await LineFraming.ReadLineAsync(pipe, stop).ConfigureAwait(false);
                if (line is null)
                {
                    return;
                }
                var response = await AnswerAsync(line).ConfigureAwait(false);
                await LineFraming.WriteLineAsync(pipe, BridgeJson.Serialize(response), stop).ConfigureAwait(false);
            }
            catch (Exception ex) when (ex is IOException or InvalidDataException or OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                _logError(ex);
            }
        }
        private async Task<BridgeResponse> AnswerAsync(string line)
        {
            BridgeRequest request;
            try
            {
                request = BridgeJson.Deserialize<BridgeRequest>(line);
            }
            catch (JsonException ex)
            {
                // No id could be read from the text, so the failure carries an empty id.
                return BridgeResponse.Failure(string.Empty, new BridgeError("invalid_argument", "The request is not valid JSON: " + ex.Message, ImmutableArray<string>.Empty));
            }
            return await _handle(request).ConfigureAwait(false);
        }
        private NamedPipeServerStream CreatePipe()
        {
            // Under Unix (Mono) a pipe takes no access rules: it is a socket in the user's temporary
            // folder, named as the relay's client looks for it.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return new NamedPipeServerStream(_pipeName, PipeDirection.InOut, Instances, PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous, 0, 0);
            }
            var security = new PipeSecurity();
            // Only the current user may read, write and create further instances. Other local
            // accounts match no allow rule and so get no access.
            security.AddAccessRule(new PipeAccessRule(
                _user,
                PipeAccessRights.ReadData | PipeAccessRights.WriteData | PipeAccessRights.CreateNewInstance
                | PipeAccessRights.ReadExtendedAttributes | PipeAccessRights.WriteExtendedAttributes
                | PipeAccessRights.ReadAttributes | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadPermissions,
                System.Security.AccessControl.AccessControlType.Allow));
            // The deny rule for the network group refuses clients connecting from other machines,
            // even when they run as the same user.
            security.AddAccessRule(new PipeAccessRule(
                new SecurityIdentifier(WellKnownSidType.NetworkSid, null),
                PipeAccessRights.FullControl,
                System.Security.AccessControl.AccessControlType.Deny));
            return new NamedPipeServerStream(
                _pipeName,
                PipeDirection.InOut,
                Instances,
                PipeTransmissionMode.Byte,
                PipeOptions.Asynchronous,
                inBufferSize: 0,
                outBufferSize: 0,
                pipeSecurity: security);
        }
    }
}
