using System;
using System.Text;
using System.Text.Json.Nodes;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Models.Claude;

/// <summary>
/// Accumulates the stream events of one content block into a <see cref="JsonObject"/> that preserves
/// all fields (signatures, citations) for replay.
/// </summary>
internal sealed class ContentBlockBuilder
{
   /// <summary>
   /// The start event's object itself, so Build hands back the same instance with accumulated
   /// fields written in.
   /// </summary>
   private readonly JsonObject _block;
   private readonly StringBuilder _text;
   private readonly StringBuilder _thinking;
   private readonly StringBuilder _signature;
   private readonly StringBuilder _input = new();

   private readonly string _toolUseId = "";
   private readonly string _toolName = "";

   /// <summary>Initializes a new instance of the <see cref="ContentBlockBuilder"/> class.</summary>
   /// <param name="block">The block start event's content block, fields are added to it.</param>
   public ContentBlockBuilder(JsonObject block)
   {
      Guard.ThrowIf.Argument.IsNull(block);

      _block = block;
      // Starting values from the start event are kept and deltas are appended after them.
      _text = new StringBuilder(block["text"]?.GetValue<string>());
      _thinking = new StringBuilder(block["thinking"]?.GetValue<string>());
      _signature = new StringBuilder(block["signature"]?.GetValue<string>());

      string type = block.GetRequiredString("type");
      IsText = string.Equals(type, "text", StringComparison.Ordinal);
      IsToolUse = string.Equals(type, "tool_use", StringComparison.Ordinal);
      IsFallback = string.Equals(type, "fallback", StringComparison.Ordinal);

      if (IsToolUse)
      {
         _toolUseId = block.GetRequiredString("id");
         _toolName = block.GetRequiredString("name");
      }
   }

   public bool IsText { get; }

   public bool IsToolUse { get; }

   public bool IsFallback { get; }

   public string Text => _text.ToString();

   /// <summary>
   /// Applies one delta event.
   /// </summary>
   /// <param name="delta">The delta.</param>
   /// <returns>The visible output the delta produced, or <c>null</c> when the block produced nothing visible.</returns>
   /// <remarks>
   /// Unknown delta types are skipped.
   /// </remarks>
   public ModelEvent? ApplyDelta(JsonObject delta)
   {
      Guard.ThrowIf.Argument.IsNull(delta);

      switch (delta.GetRequiredString("type"))
      {
         case "text_delta":
            string text = delta.GetRequiredString("text");
            _text.Append(text);
            return new TextDelta(text);

         case "thinking_delta":
            string thinking = delta.GetRequiredString("thinking");
            _thinking.Append(thinking);
            return new ThinkingDelta(thinking);

         case "signature_delta":
            // Closes the thinking block, its signature is required on replay.
            _signature.Append(delta.GetRequiredString("signature"));
            return null;

         case "input_json_delta":
            // Partial JSON is only meaningful once complete, so nothing is emitted and it is
            // parsed in Build.
            _input.Append(delta.GetRequiredString("partial_json"));
            return null;

         case "citations_delta":
            AddCitation(delta);
            return null;

         default:
            return null;
      }
   }

   /// <summary>
   /// Gets the tool invocation this block requests.
   /// </summary>
   public ToolUse ToToolUse()
   {
      // A tool call that streamed no input is reported with "{}".
      return new ToolUse(_toolUseId, _toolName, _input.Length == 0 ? "{}" : _input.ToString());
   }

   /// <summary>
   /// Gets the block as it was sent.
   /// </summary>
   public JsonObject Build()
   {
      SetText("text", _text);
      SetText("thinking", _thinking);
      SetText("signature", _signature);

      if (IsToolUse)
      {
         string input = _input.ToString();
         // Input that is not a complete JSON object is stored as an empty object so the block can
         // still be replayed.
         _block["input"] = JsonText.IsObject(input) ? JsonNode.Parse(input) : new JsonObject();
      }

      return _block;
   }

   private void SetText(string propertyName, StringBuilder value)
   {
      // Empty builders leave the field as the start event had it, so a field is never replaced
      // with an empty string.
      if (value.Length > 0)
      {
         _block[propertyName] = value.ToString();
      }
   }

   private void AddCitation(JsonObject delta)
   {
      JsonNode? citation = delta["citation"];
      // Detached from the delta so the node can be added to the citations array.
      delta.Remove("citation");

      JsonArray? citations = _block["citations"] as JsonArray;
      if (citations is null)
      {
         citations = new JsonArray();
         _block["citations"] = citations;
      }

      citations.Add(citation);
   }
}
