/*
 * Builds the JSON body for one streaming model round. Write opens a single object and writes, in
 * order, the fixed settings from the options, the system prompt as one cached text block, the tool
 * list when there is one, and then a "messages" array filled by the nested MessageWriter visitor.
 * Every helper writes straight into the same Utf8JsonWriter, so each must close every object or
 * array it opens, and the visitor keeps this through paired StartMessage and EndMessage calls.
 * Assistant turns that carry stored anthropic content are replayed from that raw JSON rather than
 * rebuilt from their text and tool uses. Tool call ids are rewritten the same way where a tool_use
 * is written and where its tool_result points back to it, so each pair still matches.
 */
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Models.Claude;

/// <summary>
/// Serializes a <see cref="ModelRequest"/> into the Anthropic Messages API request body.
/// </summary>
internal sealed class ClaudeRequestWriter
{
   private readonly ClaudeModelOptions _options;

   /// <summary>Initializes a new instance of the <see cref="ClaudeRequestWriter"/> class.</summary>
   /// <param name="options">Endpoint settings that decide <c>output_config</c> and fallback defaults.</param>
   public ClaudeRequestWriter(ClaudeModelOptions options)
   {
      Guard.ThrowIf.Argument.IsNull(options);
      _options = options;
   }

   /// <summary>
   /// Gets the request body for one model round.
   /// </summary>
   /// <param name="request">What the model receives.</param>
   /// <returns>The JSON body.</returns>
   public string Write(ModelRequest request)
   {
      Guard.ThrowIf.Argument.IsNull(request);

      // Settings, system and tools are written as top-level properties before the "messages" array
      // is opened, and the visitor only ever appends message objects inside that array.
      return JsonText.Write(writer =>
      {
         writer.WriteStartObject();
         WriteSettings(writer);
         WriteSystem(writer, request.System);
         WriteTools(writer, request);
         writer.WriteStartArray("messages");
         // One visitor serves every message, and it keeps no state besides the writer, so nothing
         // carries over from one message to the next.
         MessageWriter messageWriter = new(writer);
         foreach (ChatMessage message in request.Messages)
         {
            message.Accept(messageWriter);
         }

         writer.WriteEndArray();
         writer.WriteEndObject();
      });
   }

   /// <summary>
   /// The system prompt is sent in its array-of-blocks form because only a block can take a
   /// cache_control marker, which a plain string could not.
   /// </summary>
   private static void WriteSystem(Utf8JsonWriter writer, string system)
   {
      // Cache the instructions, they are identical on every round.
      writer.WriteStartArray("system");
      writer.WriteStartObject();
      writer.WriteString("type", "text");
      writer.WriteString("text", system);
      WriteCacheControl(writer);
      writer.WriteEndObject();
      writer.WriteEndArray();
   }

   /// <summary>
   /// With no tools, neither "tools" nor "tool_choice" is written, so "tool_choice" never appears
   /// without a tool list.
   /// </summary>
   private static void WriteTools(Utf8JsonWriter writer, ModelRequest request)
   {
      if (request.Tools.IsEmpty)
      {
         return;
      }

      writer.WriteStartArray("tools");
      foreach (ToolDescription tool in request.Tools)
      {
         writer.WriteStartObject();
         writer.WriteString("name", tool.Name);
         writer.WriteString("description", tool.Description);
         writer.WritePropertyName("input_schema");
         // The schema text goes in as raw JSON; WriteRawValue validates it by default, so a
         // malformed schema throws here rather than producing a broken body.
         writer.WriteRawValue(tool.InputSchema);
         writer.WriteBoolean("eager_input_streaming", true);
         writer.WriteEndObject();
      }

      writer.WriteEndArray();
      writer.WriteStartObject("tool_choice");
      writer.WriteString("type", "auto");
      writer.WriteEndObject();
   }

   /// <summary>
   /// Used twice: on the system block and as the request's top-level cache_control.
   /// </summary>
   private static void WriteCacheControl(Utf8JsonWriter writer)
   {
      writer.WriteStartObject("cache_control");
      writer.WriteString("type", "ephemeral");
      writer.WriteEndObject();
   }

   /// <summary>
   /// Always asks for a streamed reply (ClaudeStreamParser reads it) with adaptive, summarized
   /// thinking; output_config and fallbacks are added only when the options ask for them.
   /// </summary>
   private void WriteSettings(Utf8JsonWriter writer)
   {
      writer.WriteString("model", _options.RequestModel);
      writer.WriteNumber("max_tokens", _options.MaxOutputTokens);
      writer.WriteBoolean("stream", true);

      writer.WriteStartObject("thinking");
      writer.WriteString("type", "adaptive");
      writer.WriteString("display", "summarized");

      writer.WriteStartObject("block_binding");
      writer.WriteString("prefix_mismatch_behavior", "drop_block");
      writer.WriteEndObject();
      writer.WriteEndObject();

      // A null effort leaves out "output_config" entirely instead of writing an empty object.
      if (_options.Effort is not null)
      {
         writer.WriteStartObject("output_config");
         writer.WriteString("effort", _options.Effort);
         writer.WriteEndObject();
      }

      // When this is on, a reply can contain a block of type "fallback", and ClaudeStreamParser
      // drops the non-text blocks that come before the last one.
      if (_options.ServerFallback)
      {
         writer.WriteString("fallbacks", "default");
      }

      WriteCacheControl(writer);
   }

   /// <summary>
   /// Writes conversation messages (implements the conversation message visitor).
   /// </summary>
   private sealed class MessageWriter : IChatMessageVisitor, IUserContentVisitor
   {
      private readonly Utf8JsonWriter _writer;

      /// <summary>Initializes a new instance of the <see cref="MessageWriter"/> class.</summary>
      /// <param name="writer">The Anthropic <c>messages</c> array.</param>
      public MessageWriter(Utf8JsonWriter writer)
      {
         Guard.ThrowIf.Argument.IsNull(writer);
         _writer = writer;
      }

      /// <summary>
      /// The user message becomes one "user" message, and each part is sent back through this
      /// visitor, so text and images keep their order inside the content array.
      /// </summary>
      public void Visit(UserMessage message)
      {
         Guard.ThrowIf.Argument.IsNull(message);

         StartMessage("user");
         foreach (UserContent content in message.Parts)
         {
            content.Accept(this);
         }

         EndMessage();
      }

      public void Visit(TextContent content)
      {
         Guard.ThrowIf.Argument.IsNull(content);

         WriteText(content.Text);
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

         // Thinking blocks go back to the model verbatim, with their signatures, or extended
         // thinking breaks across the tool loop.
         if (turn.ProviderData is { Api: "anthropic" } data)
         {
            // Returning here skips the text and tool-use path. For turns built by
            // ClaudeStreamParser.Complete, the stored array already holds those text and tool_use
            // blocks.
            WriteProviderContent(data.Content);
            return;
         }

         // A turn with only blank text and no tool uses writes no message at all, so no assistant
         // message with an empty content array is ever sent.
         if (string.IsNullOrWhiteSpace(turn.Text) && turn.ToolUses.IsEmpty)
         {
            return;
         }

         StartMessage("assistant");
         if (!string.IsNullOrWhiteSpace(turn.Text))
         {
            WriteText(turn.Text);
         }

         foreach (ToolUse use in turn.ToolUses)
         {
            _writer.WriteStartObject();
            _writer.WriteString("type", "tool_use");
            // The same mapping is applied to tool_use_id in Visit(ToolResultsMessage), so an id
            // such as "call.1" becomes "call_1" on both sides and the pair still links up.
            _writer.WriteString("id", ToClaudeId(use.Id));
            _writer.WriteString("name", use.Name);
            _writer.WritePropertyName("input");
            // Stored input that JsonText.IsObject does not accept is sent as an empty object, so
            // the raw value written is never a non-object.
            _writer.WriteRawValue(JsonText.IsObject(use.Input) ? use.Input : "{}");
            _writer.WriteEndObject();
         }

         EndMessage();
      }

      /// <summary>
      /// Tool results go back in a "user" role message, with one tool_result block per entry in the
      /// order given.
      /// </summary>
      public void Visit(ToolResultsMessage message)
      {
         Guard.ThrowIf.Argument.IsNull(message);

         StartMessage("user");
         foreach (ToolResultEntry result in message.Results)
         {
            _writer.WriteStartObject();
            _writer.WriteString("type", "tool_result");
            _writer.WriteString("tool_use_id", ToClaudeId(result.ToolUseId));
            WriteResultContent(result);
            if (result.IsError)
            {
               // "is_error" is written only when it is true and is left out otherwise.
               _writer.WriteBoolean("is_error", true);
            }

            _writer.WriteEndObject();
         }

         EndMessage();
      }

      /// <summary>
      /// Converts a tool call id into one Claude accepts.
      /// </summary>
      /// <param name="id">The provider's id.</param>
      /// <returns>An id consistent with <c>^[a-zA-Z0-9_-]+$</c>.</returns>
      private static string ToClaudeId(string id)
      {
         // The length is kept and each character outside A-Z, a-z, 0-9, '_' and '-' becomes '_'.
         // For example, "call:7.b" becomes "call_7_b", and a non-ASCII letter such as 'é' also
         // becomes '_'.
         char[] chars = id.ToCharArray();
         for (int i = 0; i < chars.Length; i++)
         {
            char c = chars[i];
            bool accepted = c is >= 'A' and <= 'Z' or >= 'a' and <= 'z' or >= '0' and <= '9' or '_' or '-';
            if (!accepted)
            {
               chars[i] = '_';
            }
         }

         return new string(chars);
      }

      /// <summary>
      /// The stored content must be a JSON array, because EnumerateArray throws for any other root.
      /// Each kept block is copied through its raw text, so signatures and any other fields go back
      /// unchanged.
      /// </summary>
      private void WriteProviderContent(string content)
      {
         using JsonDocument document = JsonDocument.Parse(content);
         System.Collections.Immutable.ImmutableArray<JsonElement> kept = document.RootElement.EnumerateArray()
            .Where(block => !IsBlankText(block))
            .ToImmutableArray();
         // When every block was blank text, no assistant message is written for this turn.
         if (kept.IsEmpty)
         {
            return;
         }

         StartMessage("assistant");
         foreach (JsonElement block in kept)
         {
            _writer.WriteRawValue(block.GetRawText());
         }

         EndMessage();
      }

      /// <summary>
      /// True only for a "text" block whose text is missing, not a string, or only whitespace;
      /// thinking and tool_use blocks are always kept. For example, {"type":"text","text":"  "} is
      /// dropped.
      /// </summary>
      private static bool IsBlankText(JsonElement block)
      {
         return block.TryGetProperty("type", out JsonElement type)
            && type.ValueEquals("text")
            && (!block.TryGetProperty("text", out JsonElement text)
               || text.ValueKind != JsonValueKind.String
               || string.IsNullOrWhiteSpace(text.GetString()));
      }

      /// <summary>
      /// Leaves the message object and its content array open; every call must be matched by
      /// EndMessage, which closes both in reverse order.
      /// </summary>
      private void StartMessage(string role)
      {
         _writer.WriteStartObject();
         _writer.WriteString("role", role);
         _writer.WriteStartArray("content");
      }

      private void EndMessage()
      {
         _writer.WriteEndArray();
         _writer.WriteEndObject();
      }

      private void WriteText(string text)
      {
         _writer.WriteStartObject();
         _writer.WriteString("type", "text");
         _writer.WriteString("text", text);
         _writer.WriteEndObject();
      }

      /// <summary>
      /// The raw image bytes are base64-encoded by WriteBase64String as they are written.
      /// </summary>
      private void WriteImage(ChatImage image)
      {
         _writer.WriteStartObject();
         _writer.WriteString("type", "image");
         _writer.WriteStartObject("source");
         _writer.WriteString("type", "base64");
         _writer.WriteString("media_type", image.MediaType);
         _writer.WriteBase64String("data", image.Data.AsSpan());
         _writer.WriteEndObject();
         _writer.WriteEndObject();
      }

      private void WriteResultContent(ToolResultEntry result)
      {
         // A tool that produced images puts them into its tool result.
         if (result.Images.IsEmpty)
         {
            // Without images the content is a plain string; with images it becomes an array whose
            // first block is the text, written even when the text is empty, followed by each
            // image.
            _writer.WriteString("content", result.ModelContent);
            return;
         }

         _writer.WriteStartArray("content");
         WriteText(result.ModelContent);
         foreach (ChatImage image in result.Images)
         {
            WriteImage(image);
         }

         _writer.WriteEndArray();
      }
   }
}
