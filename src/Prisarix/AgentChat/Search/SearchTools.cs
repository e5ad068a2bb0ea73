using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Search;

/// <summary>Finds the user's own saved conversations through two model tools.</summary>
internal sealed class SearchTools : IToolSource
{
	/// <summary>Name of the conversation search tool.</summary>
	public const string SearchName = "search_conversations";

	/// <summary>Name of the tool that opens a listed conversation.</summary>
	public const string OpenName = "open_conversation";

	/// <summary>
	/// Both schemas require one string property. CallAsync reads exactly these property names, so
	/// renaming one here needs the matching change there.
	/// </summary>
	private const string SearchSchema = """
		{"type":"object","properties":{"query":{"type":"string"}},"required":["query"]}
		""";

	private const string OpenSchema = """
		{"type":"object","properties":{"conversation":{"type":"string"}},"required":["conversation"]}
		""";

	private readonly ConversationSearch _search;
	private readonly SearchTexts _texts;
	/// <summary>
	/// The constructor keeps this positive. It is passed to PastConversation.Open for every opened
	/// conversation.
	/// </summary>
	private readonly int _openCharacters;

	/// <summary>Initializes a new instance of the <see cref="SearchTools" /> class.</summary>
	/// <param name="search">Prefix index of the saved conversations.</param>
	/// <param name="texts">Labels of the tools and their error texts.</param>
	/// <param name="openCharacters">Upper limit of characters of an opened conversation.</param>
	public SearchTools(ConversationSearch search, SearchTexts texts, int openCharacters)
	{
		Guard.ThrowIf.Argument.IsNull(search);
		Guard.ThrowIf.Argument.IsNull(texts);
		Guard.ThrowIf.Argument.NegativeOrZero(openCharacters);

		_search = search;
		_texts = texts;
		_openCharacters = openCharacters;
		// Built once here. Describe is static, so callers can learn the same tool list without an
		// instance.
		Tools = Describe(texts);
	}

	/// <summary>Instructions about the conversation search tools; empty for this tool group.</summary>
	public string Instructions => "";

	/// <summary>Tools defined by this search.</summary>
	public ImmutableArray<ToolDescription> Tools { get; }

	/// <summary>Reports the tools this source would define for the given texts.</summary>
	/// <param name="texts">Labels of the tools and their error texts.</param>
	/// <returns>The two conversation search tool descriptions.</returns>
	public static ImmutableArray<ToolDescription> Describe(SearchTexts texts)
	{
		Guard.ThrowIf.Argument.IsNull(texts);

		// Both tools only read saved conversations, so they share one annotation marked read-only,
		// idempotent and closed-world.
		ToolAnnotations read = new(
			ReadOnlyHint: true,
			DestructiveHint: false,
			IdempotentHint: true,
			OpenWorldHint: false);

		// Both names use only lowercase letters and underscores, so they pass the 1–64 name rule
		// in ProductToolset.
		return ImmutableArray.Create(
			new ToolDescription(SearchName, "", texts.SearchTool, SearchSchema, read),
			new ToolDescription(OpenName, "", texts.OpenTool, OpenSchema, read));
	}

	/// <summary>Finds the tool description whose name equals the requested name.</summary>
	/// <param name="name">Name of the tool.</param>
	/// <returns>The tool description with that name, or nothing.</returns>
	public Task<ToolDescription?> FindCurrentAsync(string name)
	{
		Guard.ThrowIf.Argument.IsNull(name);

		// The match is ordinal, so "Search_Conversations" finds nothing. The task is already
		// completed because nothing is awaited.
		return Task.FromResult<ToolDescription?>(
			Tools.FirstOrDefault(tool => string.Equals(tool.Name, name, StringComparison.Ordinal)));
	}

	/// <summary>Runs the called conversation search tool.</summary>
	/// <param name="call">Collected tool call.</param>
	/// <param name="stop">Signals cooperative cancellation.</param>
	/// <returns>The tool result for the assistant.</returns>
	public Task<ToolResult> CallAsync(ToolCall call, CancellationToken stop)
	{
		Guard.ThrowIf.Argument.IsNull(call);

		// A name that matches neither tool throws to the caller instead of becoming a tool result.
		return call.Name switch
		{
			SearchName => SearchAsync(ReadString(call, "query"), stop),
			OpenName => OpenAsync(ReadString(call, "conversation"), stop),
			_ => throw new ArgumentException($"Tool '{call.Name}' is not a search tool.", nameof(call))
		};
	}

	private static string ReadString(ToolCall call, string name)
	{
		using JsonDocument document = JsonDocument.Parse(call.Arguments);

		// A missing property, or one holding a number, null or an object, reads as "". A bad
		// argument therefore becomes an empty query or number, not an exception.
		return document.RootElement.TryGetProperty(name, out JsonElement element)
			&& element.ValueKind == JsonValueKind.String
			? element.GetString() ?? ""
			: "";
	}

	private async Task<ToolResult> SearchAsync(string text, CancellationToken stop)
	{
		SearchQuery query = SearchQuery.Parse(text);

		// A query with no words returns BadQuery to the model without touching the index.
		if (query.Words.IsEmpty)
		{
			return ToolResult.Error(_texts.BadQuery);
		}

		ImmutableArray<SearchHit> hits = await _search.SearchAsync(query, stop)
			.ConfigureAwait(continueOnCapturedContext: false);

		// Hits are written as a JSON array. No hits give "[]", which is still a success.
		return ToolResult.Success(JsonText.Write(
			writer =>
			{
				writer.WriteStartArray();

				foreach (SearchHit hit in hits)
				{
					hit.WriteTo(writer);
				}

				writer.WriteEndArray();
			}));
	}

	private async Task<ToolResult> OpenAsync(string number, CancellationToken stop)
	{
		// The number text goes to the index exactly as given, including "".
		PastConversation? conversation = await _search.OpenAsync(number, stop)
			.ConfigureAwait(continueOnCapturedContext: false);

		// ConversationMissing gets the requested number in its "conversation" placeholder, so the
		// model sees which number failed.
		return conversation is null
			? ToolResult.Error(TextTemplate.Fill(_texts.ConversationMissing, "conversation", number))
			: ToolResult.Success(conversation.Open(_openCharacters));
	}
}
