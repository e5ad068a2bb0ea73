/*
 * Serializes a ModelRequest into the JSON body of a streaming chat-completions call. Write emits
 * the fixed settings first, then the tools, then a messages array that opens with the system
 * prompt. Each conversation message is dispatched through Accept to the nested MessageWriter,
 * which writes one or more JSON message objects into the same Utf8JsonWriter. Tool results become
 * tool-role messages, and their images go into a trailing user message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Models.OpenAi;

internal sealed class OpenAiRequestWriter
{
    private readonly OpenAiModelOptions _options;

    public OpenAiRequestWriter(OpenAiModelOptions options)
    {
        Guard.ThrowIf.Argument.IsNull(options);

        _options = options;
    }

    public string Write(ModelRequest request)
    {
        Guard.ThrowIf.Argument.IsNull(request);

        return JsonText.Write(writer =>
        {
            writer.WriteStartObject();
            writer.WriteString("model", _options.RequestModel);
            // The token limit is always written; reasoning_effort appears only when an effort was
            // configured.
            writer.WriteNumber("max_completion_tokens", _options.MaxOutputTokens);
            string? effort = _options.Effort;
            if (effort is not null)
            {
                writer.WriteString("reasoning_effort", effort);
            }

            // Streaming is always requested, and include_usage asks for token usage to be carried
            // in the stream.
            writer.WriteBoolean("stream", true);
            writer.WriteStartObject("stream_options");
            writer.WriteBoolean("include_usage", true);
            writer.WriteEndObject();

            WriteTools(writer, request);

            writer.WriteStartArray("messages");
            writer.WriteStartObject();
            writer.WriteString("role", "system");
            writer.WriteString("content", request.System);
            writer.WriteEndObject();

            // One visitor is reused for every message; it keeps no state but the writer, so
            // messages appear in request order.
            MessageWriter messages = new MessageWriter(writer);
            foreach (ChatMessage message in request.Messages)
            {
                message.Accept(messages);
            }

            writer.WriteEndArray();
            writer.WriteEndObject();
        });
    }

    /// <summary>
    /// With no tools, neither "tools" nor "tool_choice" is written. Otherwise each tool becomes a
    /// function entry, and tool_choice "auto" leaves the call decision to the model.
    /// </summary>
    private static void WriteTools(Utf8JsonWriter writer, ModelRequest request)
    {
        if (request.Tools.IsEmpty)
        {
            return;
        }

        writer.WriteStartArray("tools");
        foreach (Products.ToolDescription tool in request.Tools)
        {
            writer.WriteStartObject();
            writer.WriteString("type", "function");
            writer.WriteStartObject("function");
            writer.WriteString("name", tool.Name);
            writer.WriteString("description", tool.Description);
            writer.WritePropertyName("parameters");
            // The schema is copied as raw JSON; with validation on, a schema that is not valid
            // JSON makes the writer throw instead of producing a malformed body.
            writer.WriteRawValue(tool.InputSchema, skipInputValidation: false);
            writer.WriteEndObject();
            writer.WriteEndObject();
        }

        writer.WriteEndArray();
        writer.WriteString("tool_choice", "auto");
    }

    /// <summary>
    /// Implements both visitor interfaces so that user-message parts can dispatch back to this same
    /// instance through part.Accept(this).
    /// </summary>
    private sealed class MessageWriter : IChatMessageVisitor, IUserContentVisitor
    {
        private readonly Utf8JsonWriter _writer;

        public MessageWriter(Utf8JsonWriter writer)
        {
            Guard.ThrowIf.Argument.IsNull(writer);

            _writer = writer;
        }

        public void Visit(UserMessage message)
        {
            Guard.ThrowIf.Argument.IsNull(message);

            _writer.WriteStartObject();
            _writer.WriteString("role", "user");
            // A message that reduces to a single text is sent as a plain string. Otherwise content
            // is an array with one text or image_url object per part, in part order.
            string? text = message.SingleText;
            if (text is not null)
            {
                _writer.WriteString("content", text);
            }
            else
            {
                _writer.WriteStartArray("content");
                foreach (UserContent part in message.Parts)
                {
                    part.Accept(this);
                }

                _writer.WriteEndArray();
            }

            _writer.WriteEndObject();
        }

        public void Visit(TextContent content)
        {
            Guard.ThrowIf.Argument.IsNull(content);

            _writer.WriteStartObject();
            _writer.WriteString("type", "text");
            _writer.WriteString("text", content.Text);
            _writer.WriteEndObject();
        }

        public void Visit(ImageContent content)
        {
            Guard.ThrowIf.Argument.IsNull(content);

            WriteImage(content.Image);
        }

        public void Visit(AssistantMessage message)
        {
            Guard.ThrowIf.Argument.IsNull(message);

            AssistantTurn turn = message.Turn;
            _writer.WriteStartObject();
            _writer.WriteString("role", "assistant");
            // Empty text is written as content null rather than as an empty string.
            if (turn.Text.Length > 0)
            {
                _writer.WriteString("content", turn.Text);
            }
            else
            {
                _writer.WriteNull("content");
            }

            if (!turn.ToolUses.IsEmpty)
            {
                _writer.WriteStartArray("tool_calls");
                foreach (ToolUse use in turn.ToolUses)
                {
                    _writer.WriteStartObject();
                    _writer.WriteString("id", use.Id);
                    _writer.WriteString("type", "function");
                    _writer.WriteStartObject("function");
                    _writer.WriteString("name", use.Name);
                    // Arguments travel as a JSON-encoded string, not as a nested object. Input
                    // that is not a JSON object is replaced by "{}", so "[1]" or malformed text is
                    // sent as an empty argument object.
                    _writer.WriteString("arguments", JsonText.IsObject(use.Input) ? use.Input : "{}");
                    _writer.WriteEndObject();
                    _writer.WriteEndObject();
                }

                _writer.WriteEndArray();
            }

            _writer.WriteEndObject();
        }

        public void Visit(ToolResultsMessage message)
        {
            Guard.ThrowIf.Argument.IsNull(message);

            // Each result is its own tool message.
            foreach (ToolResultEntry result in message.Results)
            {
                _writer.WriteStartObject();
                _writer.WriteString("role", "tool");
                _writer.WriteString("tool_call_id", result.ToolUseId);
                _writer.WriteString("content", result.ModelContent);
                _writer.WriteEndObject();
            }

            // Images are written only after all the tool messages, so those messages stay
            // contiguous; with no images, nothing more is written.
            WriteResultImages(message);
        }

        private void WriteImage(ChatImage image)
        {
            _writer.WriteStartObject();
            _writer.WriteString("type", "image_url");
            _writer.WriteStartObject("image_url");
            // Builds a data URL from the media type and the base64 of the bytes; for example, type
            // "image/png" with bytes 01 02 gives "data:image/png;base64,AQI=".
            _writer.WriteString("url", $"data:{image.MediaType};base64,{Convert.ToBase64String(image.Data.ToArray())}");
            _writer.WriteEndObject();
            _writer.WriteEndObject();
        }

        // OpenAI tool messages are text-only: images a tool returned must travel as the
        // payload of a follow-up user message.
        private void WriteResultImages(ToolResultsMessage message)
        {
            // Images from all results are gathered in result order into one list, so a single user
            // message carries every image.
            List<ChatImage> images = message.Results.SelectMany(result => result.Images).ToList();
            if (images.Count == 0)
            {
                return;
            }

            _writer.WriteStartObject();
            _writer.WriteString("role", "user");
            _writer.WriteStartArray("content");
            foreach (ChatImage image in images)
            {
                WriteImage(image);
            }

            _writer.WriteEndArray();
            _writer.WriteEndObject();
        }
    }
}
