using System;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol.Protocol;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// Forwards a tool call to the evviVel thread over the bridge and turns its
/// answer, or the failure of the exchange, into a tool result for the relay's
/// clients.
/// </summary>
/// <remarks>
/// Only an answer that is ok and carries a result is a success; every other
/// answer is returned as an error, and a failure repeated with the same call
/// is marked with <see cref="Repeated"/>.
/// Tools with arguments send them through <see cref="CallAsync{TArgs}" />.
/// </remarks>
public sealed class BridgeForwarder {
    /// <summary>
    /// What the AI is told when the evviVel thread did not answer in time
    /// (<see cref="BridgeContract.ResponseTimeout"/>).
    /// </summary>
    public const string NoAnswer =
        "evviVel did not answer in 60 seconds: it may be busy " +
        "with a long command. Repeat the call when it is free; the late call is skipped, " +
        "not run twice.";

    /// <summary>What the AI is told when evviVel runs under another account or elevation.</summary>
    public const string OtherAccount =
        "evviVel runs under another Windows account or elevation than Claude: start both the same " +
        "way, both as administrator or neither, then repeat the call.";

    /// <summary>
    /// Said under the answer of a call sent the same way and with the same
    /// arguments as one that just failed the same way.
    /// </summary>
    public const string Repeated =
        "\nThis very call failed so before: repeating it changes nothing. Change the arguments as the answer " +
        "says, or stop and ask the user.";

    /// <summary>
    /// How many failed calls are remembered for <see cref="Repeated"/>.
    /// </summary>
    public const int RememberedCalls = 20;

    private readonly IBridgeTransport _transport;
    private readonly TimeProvider _time;
    private readonly RelayProduct _product;
    private readonly RepeatedFailures _failures = new(RememberedCalls);

    /// <param name="transport">The exchange with the evviVel thread.</param>
    /// <param name="time">The clock of a call's deadline.</param>
    /// <param name="product">The product the relay serves.</param>
    public BridgeForwarder(IBridgeTransport transport, TimeProvider time, RelayProduct product) {
        Guard.ThrowIf.Argument.IsNull(transport);
        Guard.ThrowIf.Argument.IsNull(time);
        Guard.ThrowIf.Argument.IsNull(product);
        _transport = transport;
        _time = time;
        _product = product;
    }

    /// <param name="tool">The name of the tool to call on the evviVel thread.</param>
    /// <param name="cancellationToken">Cancellation of the call.</param>
    /// <returns>The outcome of the call.</returns>
    public Task<CallToolResult> CallAsync(string tool, CancellationToken cancellationToken) {
        Guard.ThrowIf.Argument.IsNull(tool);
        return CallAsync(tool, new { }, cancellationToken);
    }

    /// <typeparam name="TArgs">The serialisable arguments sent with <paramref name="tool"/>.</typeparam>
    /// <param name="tool">The name of the tool to call on the evviVel thread.</param>
    /// <param name="args">The arguments of the SDK request, sent as the request's arguments.</param>
    /// <param name="cancellationToken">Cancellation of the call.</param>
    /// <returns>The outcome of the call.</returns>
    public async Task<CallToolResult> CallAsync<TArgs>(
        string tool,
        TArgs args,
        CancellationToken cancellationToken
    ) {
        Guard.ThrowIf.Argument.IsNull(tool);
        int contract = _product.Bridge.Contract;
        // A fresh identifier per call, so a late answer to an earlier call is never taken for this
        // one.
        Guid id = Guid.NewGuid();
        BridgeRequest request = new(
            contract,
            id.ToString("N"),
            _time.GetUtcNow() + BridgeContract.ResponseTimeout,
            tool,
            BridgeJson.ToElement(args)
        );
        try {
            BridgeResponse? response = await _transport.SendAsync(request, cancellationToken);
            string answer = BridgeAnswer.Text(response);
            // Ok with a null result counts as a failure, like any answer that is not ok.
            if (response is not { Ok: true, Result: not null }) {
                // The key joins tool, raw arguments and answer: the same call failing with a
                // different answer is not marked as repeated.
                return Text(_failures.Repeats($"{tool} {request.Args.GetRawText()}\n{answer}")
                    ? answer + Repeated
                    : answer, true);
            }
            // A success clears the memory, so the next failure is never called a repeat of one
            // before it.
            _failures.Repeats(null);
            return Text(answer, false);
        }
        catch (BridgeUnavailableException) {
            return Text(_product.NotRunning, true);
        }
        catch (TimeoutException) {
            return Text(NoAnswer, true);
        }
        catch (IOException ex) {
            return Text($"The connection to evviVel broke: {ex.Message}", true);
        }
        catch (UnauthorizedAccessException) {
            return Text(OtherAccount, true);
        }
        catch (Exception ex) when (
            ex is JsonException or InvalidDataException or DecoderFallbackException
        ) {
            return Text($"The call could not be exchanged with evviVel: {ex.Message}", true);
        }
    }

    /// <param name="text">The text the protocol returns to the client.</param>
    /// <param name="isError">Flags the outcome as a failed call.</param>
    /// <returns>The result with one text block.</returns>
    private static CallToolResult Text(string text, bool isError) =>
        new() {
            Content = [new TextContentBlock {Text = text}],
            IsError = isError
        };
}
