using System;
using System.Collections.Immutable;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Models.GigaChat;

/// <summary>
/// Turns GigaChat's stream into events and the answer.
/// </summary>
/// <remarks>
/// <para>GigaChat sends the arguments of a call either as an object or as a text of it,
/// and sometimes sends a call without any arguments at all.</para>
/// <para>A call's identifier is the one sent with it or, failing that, the functions state
/// identifier, which is also kept with the answer. If neither comes, one is made up.</para>
/// </remarks>
internal sealed class GigaChatStreamParser : IModelStreamParser
{
    private readonly ModelId _requested;
    private readonly StringBuilder _text = new();

    private TokenUsage _usage = TokenUsage.None;
    private string? _finishReason;
    private string? _stateId;
    private string? _callId;
    private string? _callName;
    private string? _callArguments;

    public GigaChatStreamParser(ModelId requested)
    {
        Guard.ThrowIf.Argument.IsNull(requested);
        _requested = requested;
    }

    /// <inheritdoc />
    public bool IsDone { get; private set; }

    /// <inheritdoc />
    public ModelEvent? Apply(ServerSentEvent serverSentEvent)
    {
        Guard.ThrowIf.Argument.IsNull(serverSentEvent);

        // "[DONE]" marks the end of the stream and carries no JSON to parse.
        if (string.Equals(serverSentEvent.Data, "[DONE]", StringComparison.Ordinal))
        {
            IsDone = true;
            return null;
        }

        try
        {
            // A JSON null event is treated as an empty object and so folds nothing.
            JsonObject data = JsonNode.Parse(serverSentEvent.Data)?.AsObject() ?? new JsonObject();
            return Apply(data, serverSentEvent.Data);
        }
        catch (Exception exception)
            when (exception is JsonException or InvalidOperationException or FormatException)
        {
            throw new ModelProviderException(
                "The model sent a stream event that could not be read.",
                exception);
        }
    }

    /// <inheritdoc />
    public ModelReply Complete()
    {
        // Either a finish reason or the end marker counts as a complete stream; lacking both, the
        // stream was cut off and the error is marked transient.
        if (_finishReason is null && !IsDone)
            throw ModelProviderException.Transient(
                "The response stream ended before the message was complete.");

        // An "error" finish is only fatal when nothing usable came; partial text or a call is kept
        // and returned.
        if (string.Equals(_finishReason, "error", StringComparison.Ordinal)
            && _callName is null
            && _text.Length == 0)
        {
            throw ModelProviderException.Transient(
                "The model ended the answer with an error.");
        }

        // Only one call is kept per answer; later call parts overwrite the earlier ones field by
        // field.
        ImmutableArray<ToolUse> toolUses = _callName is null
            ? ImmutableArray<ToolUse>.Empty
            : ImmutableArray.Create(new ToolUse(
                _callId ?? _stateId ?? Guid.NewGuid().ToString(),
                _callName,
                _callArguments ?? "{}"));

        ProviderData? providerData = _stateId is null
            ? null
            : new ProviderData("gigachat", _stateId);

        // A call present in the answer overrides whatever finish reason was given.
        StopReason stopReason = toolUses.IsEmpty
            ? ToStopReason(_finishReason)
            : StopReason.ToolUse;

        AssistantTurn turn = new(_requested, _text.ToString(), toolUses, providerData);

        return new ModelReply(turn, stopReason, _usage);
    }

    /// <summary>
    /// Turns the reason GigaChat gives for the end of the answer into ours.
    /// </summary>
    private static StopReason ToStopReason(string? finishReason)
    {
        return finishReason switch
        {
            "stop" => StopReason.EndTurn,
            "length" => StopReason.MaxTokens,
            "blacklist" => StopReason.Refusal,
            _ => StopReason.Other
        };
    }

    /// <summary>
    /// Reads the token counts, among them the prompt tokens cached at the provider's end.
    /// </summary>
    private static TokenUsage ReadUsage(JsonObject usage)
    {
        int input = usage["prompt_tokens"]?.GetValue<int>() ?? 0;
        int output = usage["completion_tokens"]?.GetValue<int>() ?? 0;
        int cached = usage["precached_prompt_tokens"]?.GetValue<int>() ?? 0;

        return new TokenUsage(input, output, cached, 0);
    }

    /// <summary>
    /// Folds one event into the accumulated answer, returning what the caller is to show.
    /// </summary>
    private ModelEvent? Apply(JsonObject data, string text)
    {
        JsonArray? choices = data["choices"] as JsonArray;
        JsonNode? choice = choices is { Count: > 0 } ? choices[0] : null;

        // An event with no choices but a message or error field is an error body sent with status
        // 200.
        if (choice is null && (data["message"] is not null || data["error"] is not null))
            throw ModelProviderException.FromErrorBody(200, text);

        if (data["usage"] is JsonObject usage)
            _usage = ReadUsage(usage);

        string? reason = choice?["finish_reason"]?.GetValue<string>();
        if (reason is not null)
            _finishReason = reason;

        if (choice?["delta"] is not JsonObject delta)
            return null;

        return ApplyDelta(delta);
    }

    /// <summary>
    /// Folds the part of the answer the event carried.
    /// </summary>
    private ModelEvent? ApplyDelta(JsonObject delta)
    {
        string? role = delta["role"]?.GetValue<string>();

        // Sent while a call is running; it carries nothing to fold.
        if (string.Equals(role, "function_in_progress", StringComparison.Ordinal))
            return null;

        // Empty identifiers are ignored so they never displace one already received.
        if (delta["functions_state_id"]?.GetValue<string>() is { Length: > 0 } stateId)
            _stateId = stateId;

        if (delta["function_call"] is JsonObject call)
            ApplyCall(call);

        if (delta["content"]?.GetValue<string>() is { Length: > 0 } content)
        {
            _text.Append(content);
            return new TextDelta(content);
        }

        // Reasoning text is shown but never added to the answer text.
        if (delta["reasoning_content"]?.GetValue<string>() is { Length: > 0 } thinking)
            return new ThinkingDelta(thinking);

        return null;
    }

    /// <summary>
    /// Folds a call into the one being accumulated, whichever way its arguments come in.
    /// </summary>
    private void ApplyCall(JsonObject call)
    {
        if (call["id"]?.GetValue<string>() is { Length: > 0 } id)
            _callId = id;

        if (call["name"]?.GetValue<string>() is { Length: > 0 } name)
            _callName = name;

        // Arguments sent as a string are kept verbatim; any other JSON is written out as text, and
        // missing arguments become "{}" on completion.
        if (call["arguments"] is JsonValue value && value.TryGetValue(out string? text))
        {
            _callArguments = text;
            return;
        }

        if (call["arguments"] is { } arguments)
            _callArguments = JsonText.Write(writer => arguments.WriteTo(writer));
    }
}
