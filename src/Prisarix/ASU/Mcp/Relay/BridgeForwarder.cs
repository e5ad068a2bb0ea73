using System;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge.Contract;
using ModelContextProtocol.Protocol;
using Prisarix.CAE.Mcp.Relay;

namespace Prisarix.ASU.Mcp.Relay;

/// <summary>Forwards one call of the AI to evviVel.</summary>
/// <remarks>One Guid gives one call one id, so a reply never meets another call.</remarks>
public sealed class BridgeForwarder
{
    /// <summary>Why evviVel gave no answer, in the voice the AI can act on.</summary>
    public const string NoAnswer = "evviVel did not answer in 60 seconds: it may be busy with a long command. Repeat the call when it is free; the late call is skipped, not run twice.";

    /// <summary>How evviVel says the two programs were started with different rights.</summary>
    public const string OtherAccount = "evviVel runs under another Windows account or elevation than Claude: start both the same way, both as administrator or neither, then repeat the call.";

    /// <summary>Added to an answer the AI sent on its own more than once in a row with the same arguments: repeating it changes nothing, so stop cycling and either change the arguments or ask the user.</summary>
    public const string Repeated = "\nThis very call failed so before: repeating it changes nothing. Change the arguments as the answer says, or stop and ask the user.";

    /// <summary>How many calls the repeated-failure report remembers.</summary>
    public const int RememberedCalls = 20;

    private readonly IBridgeTransport _transport;
    private readonly TimeProvider _time;
    private readonly RelayProduct _product;

    /// <summary>Remembers the failed calls, so a failure repeated with the same tool and arguments is marked for the AI.</summary>
    private readonly RepeatedFailures _failures = new(RememberedCalls);

    #region Constructors

    /// <summary>Creates the forwarder.</summary>
    /// <param name="transport">The way to one evviVel.</param>
    /// <param name="time">The clock of the call timeouts.</param>
    /// <param name="product">The product of the relay.</param>
    public BridgeForwarder(IBridgeTransport transport, TimeProvider time, RelayProduct product)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(transport, nameof(transport));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(time, nameof(time));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        (_transport, _time, _product) = (transport, time, product);
    }

    #endregion

    #region Working with the class

    /// <summary>Forwards a call without arguments to evviVel.</summary>
    /// <param name="tool">The name of the tool.</param>
    /// <param name="cancellationToken">To cancel the call.</param>
    /// <returns>The answer for the AI.</returns>
    public Task<CallToolResult> CallAsync(string tool, CancellationToken cancellationToken)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(tool, nameof(tool));
        return CallAsync(tool, new { }, cancellationToken);
    }

    /// <summary>Forwards a call of the tool with the arguments of the call.</summary>
    /// <param name="tool">The name of the tool.</param>
    /// <param name="args">The arguments of the call.</param>
    /// <param name="cancellationToken">To cancel the call.</param>
    /// <returns>The answer for the AI.</returns>
    public async Task<CallToolResult> CallAsync<TArgs>(string tool, TArgs args, CancellationToken cancellationToken)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(tool, nameof(tool));
        // The deadline travels with the request as an absolute time, so evviVel can skip a call
        // that arrives late instead of running it after the relay gave up.
        var request = new BridgeRequest(_product.Bridge.Contract, Guid.NewGuid().ToString("N"), _time.GetUtcNow() + BridgeContract.ResponseTimeout, tool, BridgeJson.ToElement(args));
        try
        {
            var answer = await _transport.SendAsync(request, cancellationToken);
            var text = BridgeAnswer.Text(answer);
            if (answer is not { Ok: true, Result: not null })
            {
                // The key holds the tool, the raw arguments and the failure text, so only the same
                // call failing the same way counts as a repeat.
                return Text(_failures.Repeats($"{tool} {request.Args.GetRawText()}\n{text}") ? text + Repeated : text, true);
            }
            // A success clears the memory, so a repeat must follow directly after the same
            // failure.
            _failures.Repeats(null);
            return Text(text, false);
        }
        catch (BridgeUnavailableException)
        {
            // No pipe to connect to: the product text tells the AI to start evviVel.
            return Text(_product.NotRunning, true);
        }
        catch (TimeoutException)
        {
            return Text(NoAnswer, true);
        }
        catch (IOException ex)
        {
            // The message of the broken pipe is handed on, since the AI may act on it.
            return Text("The connection to evviVel broke: " + ex.Message, true);
        }
        catch (UnauthorizedAccessException)
        {
            // evviVel runs under another account or elevation: there is no pipe to reach, and repeating the call cannot help.
            return Text(OtherAccount, true);
        }
        catch (Exception ex) when (ex is JsonException or InvalidDataException or DecoderFallbackException)
        {
            // A reply that cannot be read is reported as a failed call rather than thrown to the
            // MCP server.
            return Text("The call could not be exchanged with evviVel: " + ex.Message, true);
        }
    }

    /// <summary>Wraps a text line into the answer of a tool.</summary>
    /// <param name="text">The text of the answer.</param>
    /// <param name="isError">Whether the call failed.</param>
    private static CallToolResult Text(string text, bool isError) => new()
    {
        Content = [new TextContentBlock() { Text = text }],
        IsError = isError,
    };

    #endregion
}
