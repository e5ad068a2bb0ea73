using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Prisarix.AgentChat.Conversations;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Models.OpenAi;

/// <summary>
/// Reads an OpenAI-compatible chat-completions stream: a sequence of <c>data:</c> frames, each carrying a
/// JSON chunk, ending with a <c>[DONE]</c> frame.
/// </summary>
/// <remarks>
/// A tool call arrives in pieces that share an index: the first chunk carries the identifier and the tool name,
/// and the arguments follow in subsequent chunks that carry the same index and nothing else. A builder
/// accumulates those pieces per index and becomes one tool call when the reply is assembled.
/// </remarks>
internal sealed class OpenAiStreamParser : IModelStreamParser
{
    private readonly ModelId _requested;
    private readonly StringBuilder _text = new();
    private readonly SortedDictionary<int, ToolCallBuilder> _toolCalls = new();

    // The finish reason arrives on a choice of its own; it decides the stop reason once the tool calls are known.
    private string? _finishReason;
    private TokenUsage _usage = TokenUsage.None;

    public OpenAiStreamParser(ModelId requested)
    {
        ThrowIf.Argument.IsNull(requested);
        _requested = requested;
    }

    /// <inheritdoc />
    public bool IsDone { get; private set; }

    /// <inheritdoc />
    public ModelEvent? Apply(ServerSentEvent serverSentEvent)
    {
        ThrowIf.Argument.IsNull(serverSentEvent);

        if (string.Equals(serverSentEvent.Data, "[DONE]", StringComparison.Ordinal))
        {
            IsDone = true;
            return null;
        }

        try
        {
            // A literal JSON null parses to no node and is read as an empty chunk, which moves
            // nothing.
            JsonObject chunk = JsonNode.Parse(serverSentEvent.Data)?.AsObject() ?? [];
            return Apply(chunk, serverSentEvent.Data);
        }
        catch (Exception exception) when (exception is JsonException or InvalidOperationException or FormatException)
        {
            throw new ModelProviderException("The model sent a stream event that could not be read.", exception);
        }
    }

    /// <inheritdoc />
    public ModelReply Complete()
    {
        // Either a finish reason or the [DONE] frame counts as a complete stream; with neither,
        // the connection dropped midway and the failure is marked transient.
        if (_finishReason is null && IsDone is false)
        {
            throw ModelProviderException.Transient("The response stream ended before the message was complete.");
        }

        // The sorted dictionary hands the tool calls back in index order, whatever order their
        // pieces arrived in.
        ImmutableArray<ToolUse> toolCalls = _toolCalls.Values.Select(toolCall => toolCall.ToToolUse()).ToImmutableArray();

        // The finish reason can only say "tool_calls" once a tool call has been assembled; without one, the turn
        // depends on what the reason itself says.
        StopReason stopReason = toolCalls.IsEmpty ? ToStopReason(_finishReason) : StopReason.ToolUse;

        // No provider data: the chat completions contract replays a turn from its text and its tool calls alone.
        var message = new AssistantTurn(_requested, _text.ToString(), toolCalls);
        return new ModelReply(message, stopReason, _usage);
    }

    private static StopReason ToStopReason(string? finishReason) => finishReason switch
    {
        "stop" => StopReason.EndTurn,
        "tool_calls" => StopReason.ToolUse,
        "length" => StopReason.MaxTokens,
        "content_filter" => StopReason.Refusal,
        _ => StopReason.Other,
    };

    private static TokenUsage ReadUsage(JsonObject usage)
    {
        int input = usage["prompt_tokens"]?.GetValue<int>() ?? 0;
        // The cached tokens are counted inside the prompt tokens; they are split out so that InputTokens
        // holds only the uncached part, e.g. 1200 prompt tokens with 1000 cached give InputTokens 200
        // and CacheReadTokens 1000.
        int cacheRead = usage["prompt_tokens_details"]?["cached_tokens"]?.GetValue<int>() ?? 0;

        return new TokenUsage(
            InputTokens: cacheRead > input ? input : input - cacheRead,
            OutputTokens: usage["completion_tokens"]?.GetValue<int>() ?? 0,
            CacheReadTokens: cacheRead,
            CacheWriteTokens: 0);
    }

    private ModelEvent? Apply(JsonObject data, string text)
    {
        // An error object in place of a choice arrives with the success status line; it is a rejection like any other.
        if (data["error"] is not null)
        {
            throw ModelProviderException.FromErrorBody((int)System.Net.HttpStatusCode.OK, text);
        }

        // Some chunks carry only the usage; the choice is then absent.
        JsonNode? choice = data["choices"] is JsonArray choices && choices.Count > 0 ? choices[0] : null;

        // The usage is read off its top-level field when there is one and off the choice otherwise, which is where
        // some models report it with their final chunk.
        JsonNode? usageNode = data["usage"] ?? choice?["usage"];
        if (usageNode is JsonObject usage)
        {
            // A later usage report replaces an earlier one rather than adding to it, so the last
            // one seen wins.
            _usage = ReadUsage(usage);
        }

        if (choice is null)
        {
            return null;
        }

        string? finishReason = choice["finish_reason"]?.GetValue<string>();
        // A chunk without a finish reason leaves the one already seen in place.
        if (finishReason is not null)
        {
            _finishReason = finishReason;
        }

        return ApplyDelta(choice["delta"]);
    }

    private ModelEvent? ApplyDelta(JsonNode? delta)
    {
        if (delta?["tool_calls"] is JsonArray toolCalls)
        {
            foreach (JsonNode? toolCall in toolCalls)
            {
                AddToolCall(toolCall);
            }
        }

        // A chunk can carry both a piece of the arguments and a normal empty content, and some servers send
        // explicit nulls for the parts a chunk does not move.
        string? contentText = delta?["content"]?.GetValue<string>();
        if (contentText is not null && contentText.Length > 0)
        {
            _text.Append(contentText);
            return new TextDelta(contentText);
        }

        // The reasoning of a thinking model travels as its own field of the delta, in one of two names; it only
        // reaches the screen and never the recorded turn.
        return ReadReasoning(delta) is { Length: > 0 } reasoning ? new ThinkingDelta(reasoning) : null;
    }

    private static string? ReadReasoning(JsonNode? delta)
    {
        string? reasoning = ReadText(delta?["reasoning_content"]);
        // An empty reasoning_content falls through to the other name as well as a missing one.
        return reasoning is null or { Length: 0 } ? ReadText(delta?["reasoning"]) : reasoning;
    }

    /// <summary>
    /// A non-string value, such as an explicit null, reads as no text instead of throwing.
    /// </summary>
    private static string? ReadText(JsonNode? node) => node is JsonValue value && value.TryGetValue<string>(out string? text)
        ? text
        : null;

    private void AddToolCall(JsonNode? toolCall)
    {
        // A piece without an index opens a new slot after the ones already held, e.g. the third
        // such piece with two slots held goes to index 2.
        int index = toolCall?["index"]?.GetValue<int>() ?? _toolCalls.Count;
        if (_toolCalls.TryGetValue(index, out ToolCallBuilder? builder) is false)
        {
            builder = new ToolCallBuilder();
            _toolCalls.Add(index, builder);
        }

        builder.Apply(toolCall);
    }

    private sealed class ToolCallBuilder
    {
        private readonly StringBuilder _arguments = new();
        private string _id = "";
        private string _name = "";

        public void Apply(JsonNode? toolCall)
        {
            // The identifier and the name arrive on the first chunk only; a later chunk that carries one
            // replaces the value kept so far.
            string? id = toolCall?["id"]?.GetValue<string>();
            if (id is { Length: > 0 })
            {
                _id = id;
            }

            JsonNode? function = toolCall?["function"];
            string? name = function?["name"]?.GetValue<string>();
            if (name is { Length: > 0 })
            {
                _name = name;
            }

            // Appending null adds nothing, so a piece without arguments leaves the buffer
            // unchanged.
            _arguments.Append(function?["arguments"]?.GetValue<string>());
        }

        /// <summary>
        /// A call whose arguments never arrived gets an empty JSON object, so it still parses as
        /// arguments.
        /// </summary>
        public ToolUse ToToolUse() => new(_id, _name, _arguments.Length > 0 ? _arguments.ToString() : "{}");
    }
}
