/*
 * Gathers the server-sent events of one streamed reply into a ModelReply. Apply is called once per
 * event in arrival order: message_start sets the model and the first usage, content_block_start
 * registers a ContentBlockBuilder under its index, content_block_delta feeds that builder and
 * returns any visible delta, message_delta updates the stop reason and usage, and message_stop
 * sets IsDone. Complete is valid only after IsDone. It drops the non-text blocks before the last
 * fallback boundary and builds the turn's text, its tool uses and the raw block array that
 * ClaudeRequestWriter later replays.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Models.Claude;

/// <summary>
/// Gets stream events into one <see cref="ModelReply"/>.
/// </summary>
internal sealed class ClaudeStreamParser : IModelStreamParser
{
   private readonly ClaudeModelOptions _options;
   /// <summary>
   /// The dictionary is keyed by block index, so Values come out in index order whatever order the
   /// starts arrived in; a second start for the same index replaces the earlier builder.
   /// </summary>
   private readonly SortedDictionary<int, ContentBlockBuilder> _blocks = new();
   private ModelId _model;
   private TokenUsage _usage = TokenUsage.None;
   private StopReason _stopReason = StopReason.Other;

   /// <summary>Initializes a new instance of the <see cref="ClaudeStreamParser"/> class.</summary>
   /// <param name="options">The endpoint's settings, used for model identification.</param>
   public ClaudeStreamParser(ClaudeModelOptions options)
   {
      Guard.ThrowIf.Argument.IsNull(options);
      _options = options;
      // The configured model stands until message_start reports the model that actually answered.
      _model = options.Model;
   }

   public bool IsDone { get; private set; }

   public ModelEvent? Apply(ServerSentEvent serverSentEvent)
   {
      Guard.ThrowIf.Argument.IsNull(serverSentEvent);

      try
      {
         JsonObject data = JsonNode.Parse(serverSentEvent.Data)?.AsObject() ?? new JsonObject();
         return Apply(data);
      }
      catch (Exception exception) when (exception is JsonException or InvalidOperationException or FormatException or KeyNotFoundException)
      {
         // Only these four exception types are wrapped; this includes the KeyNotFoundException
         // from a delta whose index never had a start. Any other exception propagates unchanged.
         throw new ModelProviderException("Claude sent a stream event that could not be read.", exception);
      }
   }

   public ModelReply Complete()
   {
      if (!IsDone)
      {
         // A stream that ends before message_stop is reported as a transient failure.
         throw ModelProviderException.Transient("The response stream ended before the message was complete.");
      }

      // Reasoning hidden behind a boundary is dropped, visible text survives.
      System.Collections.Immutable.ImmutableArray<ContentBlockBuilder> kept = KeptBlocks();

      JsonArray content = new();
      foreach (ContentBlockBuilder block in kept)
      {
         content.Add(block.Build());
      }

      // Text blocks are joined with a blank line between them, so blocks "A" and "B" give
      // "A\n\nB".
      string text = string.Join(
         separator: "\n\n",
         values: kept.Where(block => block.IsText).Select(block => block.Text));
      System.Collections.Immutable.ImmutableArray<ToolUse> toolUses = kept
         .Where(block => block.IsToolUse)
         .Select(block => block.ToToolUse())
         .ToImmutableArray();

      // With no kept blocks there is no provider data, so ClaudeRequestWriter later rebuilds the
      // turn from its text and tool uses.
      ProviderData? data = content.Count == 0
         ? null
         : new ProviderData("anthropic", JsonText.Write(writer => content.WriteTo(writer)));

      return new ModelReply(new AssistantTurn(_model, text, toolUses, data), _stopReason, _usage);
   }

   private static StopReason ToStopReason(string stopReason)
   {
      return stopReason switch
      {
         "end_turn" => StopReason.EndTurn,
         "tool_use" => StopReason.ToolUse,
         "max_tokens" => StopReason.MaxTokens,
         "refusal" => StopReason.Refusal,
         "model_context_window_exceeded" => StopReason.ContextWindowExceeded,
         _ => StopReason.Other
      };
   }

   private ModelEvent? Apply(JsonObject data)
   {
      switch (data.GetRequiredString("type"))
      {
         case "message_start":
            {
               JsonObject message = data.GetRequiredObject("message");
               _model = _options.ReplyModel(message.GetRequiredString("model"));
               _usage = ReadUsage(message["usage"]);
               return null;
            }

         case "content_block_start":
            {
               JsonObject block = data.GetRequiredObject("content_block");
               // The block is detached from the event object because a JsonNode can have only one
               // parent; without this, adding it to the array in Complete would throw.
               data.Remove("content_block");
               _blocks[data.GetRequiredInt32("index")] = new ContentBlockBuilder(block);
               return null;
            }

         case "content_block_delta":
            {
               JsonObject delta = data.GetRequiredObject("delta");
               return _blocks[data.GetRequiredInt32("index")].ApplyDelta(delta);
            }

         case "message_delta":
            {
               JsonNode? delta = data["delta"];
               // A missing or null stop_reason keeps the previous value, which starts as Other.
               string? stopReason = delta?["stop_reason"]?.GetValue<string>();
               if (stopReason is not null)
               {
                  _stopReason = ToStopReason(stopReason);
               }

               _usage = ReadUsage(data["usage"]);
               return null;
            }

         case "message_stop":
            IsDone = true;
            return null;

         case "error":
            JsonObject error = data.GetRequiredObject("error");
            throw ModelProviderException.FromStreamError(error.GetRequiredString("type"), error.GetRequiredString("message"));

         default:
            // Pings and anything new.
            return null;
      }
   }

   /// <summary>
   /// Each missing field keeps its earlier value. For example, input 100 and output 1 from
   /// message_start, followed by a message_delta that reports only output 250, gives input 100 and
   /// output 250.
   /// </summary>
   private TokenUsage ReadUsage(JsonNode? usage)
   {
      if (usage is null)
      {
         return _usage;
      }

      return new TokenUsage(
         InputTokens: usage["input_tokens"]?.GetValue<int>() ?? _usage.InputTokens,
         OutputTokens: usage["output_tokens"]?.GetValue<int>() ?? _usage.OutputTokens,
         CacheReadTokens: usage["cache_read_input_tokens"]?.GetValue<int>() ?? _usage.CacheReadTokens,
         CacheWriteTokens: usage["cache_creation_input_tokens"]?.GetValue<int>() ?? _usage.CacheWriteTokens);
   }

   /// <summary>
   /// Gets the blocks that stay in the turn.
   /// </summary>
   /// <returns>The blocks from the last fallback boundary on, plus every text block before it.</returns>
   private System.Collections.Immutable.ImmutableArray<ContentBlockBuilder> KeptBlocks()
   {
      System.Collections.Immutable.ImmutableArray<ContentBlockBuilder> all = _blocks.Values.ToImmutableArray();

      // Everything before the last fallback boundary came from the model that failed, its
      // reasoning signature belongs to that model and the replacement rejects it. Visible text
      // survives, the displayed answer does not shrink.
      int boundary = -1;
      // Only the last fallback block counts as the boundary; with none, boundary stays at -1 and
      // every block is kept.
      for (int i = 0; i < all.Length; i++)
      {
         if (all[i].IsFallback)
         {
            boundary = i;
         }
      }

      // Given [thinking, text, fallback, thinking, text], the boundary is 2, so the first thinking
      // block is dropped and the text at index 1, the fallback block itself and everything after
      // it are kept.
      return all.Where((block, index) => index >= boundary || block.IsText).ToImmutableArray();
   }
}
