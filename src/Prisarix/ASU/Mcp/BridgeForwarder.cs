/*
 * Sends one tool call to the bridge through an injected transport and turns the outcome into a
 * CallToolResult with a single text block. Each request gets a fresh id, a deadline taken from the
 * injected clock plus the contract's response timeout, and the arguments serialized to a JSON
 * element. A successful reply comes back as its raw JSON text. An error reply, or any of the
 * caught unavailable, timeout, I/O, access and decoding failures, becomes a sentence flagged as an
 * error. The parameterless overload routes through the generic one with an empty argument object.
 */
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol.Protocol;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Common.Guard;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Mcp;

/// <summary>
/// Queries the AI bridge on behalf of one tool: builds the request, hands it to
/// the transport, and turns every failure into a sentence that tells the
/// assistant what to do next, never a stack trace or a protocol exception.
/// </summary>
public sealed class BridgeForwarder
{
    public BridgeForwarder(IBridgeTransport transport, TimeProvider time)
    {
        ThrowIf.Argument.IsNull(transport, nameof(transport));
        ThrowIf.Argument.IsNull(time, nameof(time));

        _transport = transport;
        _time = time;
    }

    /// <summary>Calls a parameterless tool; the arguments travel as an empty object.</summary>
    public Task<CallToolResult> CallAsync(string tool, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(tool, nameof(tool));

        return CallAsync(tool, new EmptyArgs(), cancellationToken);
    }

    /// <summary>Calls a tool and renders the JSON reply, or the reason it could not be sent.</summary>
    public async Task<CallToolResult> CallAsync<TArgs>(string tool, TArgs args, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(tool, nameof(tool));

        // The id is a GUID in "N" format, which is 32 hex digits with no hyphens. The deadline
        // uses the injected TimeProvider, so a test can fix the clock.
        var request = new BridgeRequest(
            4,
            Guid.NewGuid().ToString("N"),
            _time.GetUtcNow() + BridgeContract.ResponseTimeout,
            tool,
            BridgeJson.ToElement(args));

        try
        {
            var response = await _transport.SendAsync(request, cancellationToken);

            // Success needs both Ok true and a non-null Result. An Ok reply with no Result falls
            // to Describe, and if that reply also has no Error, the "no description" text is
            // returned.
            return response is { Ok: true, Result: { } result }
                ? Text(result.GetRawText(), isError: false)
                : Text(Describe(response.Error), isError: true);
        }
        catch (BridgeUnavailableException)
        {
            return Text(NotRunning, isError: true);
        }
        catch (TimeoutException)
        {
            return Text(NoAnswer, isError: true);
        }
        catch (IOException exception)
        {
            return Text($"The connection to evviVel broke: {exception.Message}", isError: true);
        }
        catch (UnauthorizedAccessException)
        {
            return Text(OtherAccount, isError: true);
        }
        catch (Exception exception) when (exception is JsonException or InvalidDataException or DecoderFallbackException)
        {
            return Text($"The call could not be exchanged with evviVel: {exception.Message}", isError: true);
        }
    }

    public const string NotRunning = "evviVel BIM ASU does not answer: open it with an ASU project and run the command ASU_AI_BRIDGE, then repeat the call.";
    public const string NoAnswer = "evviVel did not answer in 60 seconds: it may be busy with a long command. Repeat the call when it is free; the late call is skipped, not run twice.";
    public const string OtherAccount = "evviVel runs under another Windows account or elevation than Claude: start both the same way, both as administrator or neither, then repeat the call.";

    /// <summary>
    /// With Code "X", Message "Y" and Hints [a, b], this yields "X: Y\nCandidates:\n- a\n- b". A
    /// default or empty Hints array drops the candidate list.
    /// </summary>
    private static string Describe(BridgeError? error)
        => error switch
        {
            null => "evviVel answered with an error and no description",
            _ when !error.Hints.IsDefaultOrEmpty
                => $"{error.Code}: {error.Message}\nCandidates:\n- {string.Join("\n- ", error.Hints)}",
            _ => $"{error.Code}: {error.Message}"
        };

    private static CallToolResult Text(string text, bool isError)
        => new()
        {
            Content = [new TextContentBlock { Text = text }],
            IsError = isError
        };

    private readonly IBridgeTransport _transport;
    private readonly TimeProvider _time;
}
