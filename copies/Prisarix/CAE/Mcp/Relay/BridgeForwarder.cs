using System;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>Turns a tool call into a bridge answer as a tool result.</summary>
/// <remarks>
/// Everything the product does back to the call — an answer, a timeout, a refused pipe — becomes
/// the text of the result, so a client reads it instead of a protocol error.
/// </remarks>
public sealed class BridgeForwarder
{
    /// <summary>The answer after the deadline: evviVel is busy.</summary>
    public const string NoAnswer = "evviVel did not answer in 60 seconds: it may be busy with a long "
        + "command. Repeat the call when it is free; the late call is skipped, not run twice.";

    /// <summary>The answer to a evviVel that runs under another account or elevation: its pipe refuses the call.</summary>
    public const string OtherAccount = "evviVel runs under another Windows account or elevation than Claude: "
        + "start both the same way, both as administrator or neither, then repeat the call.";

    /// <summary>The added line once the very same call in the same arguments failed in a row.</summary>
    public const string Repeated = "\nThis very call failed so before: repeating it changes nothing. "
        + "Change the arguments as the answer says, or stop and ask the user.";

    /// <summary>How many recent calls are remembered, per process.</summary>
    public const int RememberedCalls = 20;

    private readonly IBridgeTransport _transport;
    private readonly TimeProvider _time;
    private readonly RelayProduct _product;
    /// <summary>
    /// Shared by every call of this forwarder, so a repeat is noticed across calls of one process.
    /// </summary>
    private readonly RepeatedFailures _failures = new(RememberedCalls);

    /// <summary>Creates the forwarder over a transport.</summary>
    /// <param name="transport">How the call reaches evviVel.</param>
    /// <param name="time">Clock for the request's deadline.</param>
    /// <param name="product">Product of the relay: the product's own name in every error message
    /// and its tool set.</param>
    public BridgeForwarder(IBridgeTransport transport, TimeProvider time, RelayProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(transport);
        Guard.ThrowIf.Argument.IsNull(time);
        Guard.ThrowIf.Argument.IsNull(product);

        _transport = transport;
        _time = time;
        _product = product;
    }

    /// <summary>Forwards a tool call without parameters.</summary>
    /// <param name="tool">Wire name of the tool in the product.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    public Task<CallToolResult> CallAsync(string tool, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(tool);

        // An empty anonymous object serializes to an empty JSON object, not to null.
        return CallAsync(tool, new { }, cancellationToken);
    }

    /// <summary>Forwards a tool call with parameters.</summary>
    /// <typeparam name="TArgs">Type of the call's parameters.</typeparam>
    /// <param name="tool">Wire name of the tool in the product.</param>
    /// <param name="args">Parameters of the call, serialized into the request.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    public async Task<CallToolResult> CallAsync<TArgs>(
        string tool,
        TArgs args,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(tool);

        var contract = _product.Bridge.Contract;

        var request = new Prisarix.CAE.AiBridge.Contract.BridgeRequest(
            contract,
            Guid.NewGuid().ToString("N"),
            _time.GetUtcNow() + Prisarix.CAE.AiBridge.Contract.BridgeContract.ResponseTimeout,
            tool,
            Prisarix.CAE.AiBridge.Contract.BridgeJson.ToElement(args));

        try
        {
            var response = await _transport.SendAsync(request, cancellationToken);
            var text = Prisarix.CAE.AiBridge.Contract.BridgeAnswer.Text(response);

            if (response is { Ok: true, Result: not null })
            {
                // A success clears the memory of failures, so only failures in a row count as
                // repeated.
                _failures.Repeats(null);
                return Text(text, isError: false);
            }

            // The failing call describes itself by its tool, its arguments and the answer.
            var summary = string.Concat(tool, " ", request.Args.GetRawText(), "\n", text);

            // A failing call with the same tool, arguments and answer as the one before gets the
            // added line, to stop an agent from looping.
            return Text(_failures.Repeats(summary) ? text + Repeated : text, isError: true);
        }
        catch (Prisarix.CAE.AiBridge.Contract.BridgeUnavailableException)
        {
            // The bridge is not listening: evviVel is closed or the bridge command was not run.
            return Text(_product.NotRunning, isError: true);
        }
        catch (TimeoutException)
        {
            return Text(NoAnswer, isError: true);
        }
        catch (IOException exception)
        {
            return Text("The connection to evviVel broke: " + exception.Message, isError: true);
        }
        catch (UnauthorizedAccessException)
        {
            // A pipe opens under the account of its server: a different elevation or account is refused.
            return Text(OtherAccount, isError: true);
        }

        // Wrong symbols in the answer or a slipped contract of the call.
        catch (Exception exception)
            when (exception is JsonException
                || exception is InvalidDataException
                || exception is DecoderFallbackException)
        {
            // Every failure is returned as an error result, never thrown, so the client sees a
            // readable answer.
            return Text("The call could not be exchanged with evviVel: " + exception.Message,
                isError: true);
        }
    }

    private static CallToolResult Text(string text, bool isError) => new()
    {
        Content = [new TextContentBlock { Text = text }],
        IsError = isError,
    };
}
