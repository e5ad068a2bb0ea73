using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Search;

/// <summary>Labels and errors shown by the conversation search tools.</summary>
internal sealed record SearchTexts
{
	/// <summary>Initializes a new instance of the <see cref="SearchTexts" /> class.</summary>
	/// <param name="searchTool">Description of the conversation search tool.</param>
	/// <param name="openTool">Description of the tool that opens a listed conversation.</param>
	/// <param name="badQuery">Error returned when the query holds nothing to search for.</param>
	/// <param name="conversationMissing">Error text of a conversation that is no longer saved.</param>
	public SearchTexts(string searchTool, string openTool, string badQuery, string conversationMissing)
	{
		// The null checks come first, so a missing text fails under its own parameter name before
		// NotBlank sees it.
		Guard.ThrowIf.Argument.IsNull(searchTool);
		Guard.ThrowIf.Argument.IsNull(openTool);
		Guard.ThrowIf.Argument.IsNull(badQuery);
		Guard.ThrowIf.Argument.IsNull(conversationMissing);

		// Each property holds what ModelTexts.NotBlank returns, not the raw argument.
		SearchTool = ModelTexts.NotBlank(searchTool, nameof(searchTool));
		OpenTool = ModelTexts.NotBlank(openTool, nameof(openTool));
		BadQuery = ModelTexts.NotBlank(badQuery, nameof(badQuery));
		ConversationMissing = ModelTexts.NotBlank(conversationMissing, nameof(conversationMissing));
	}

	/// <summary>Description of the conversation search tool.</summary>
	public string SearchTool { get; }

	/// <summary>Description of the tool that opens a listed conversation.</summary>
	public string OpenTool { get; }

	/// <summary>Error returned when the query holds nothing to search for.</summary>
	public string BadQuery { get; }

	/// <summary>Error text of a conversation that is no longer saved.</summary>
	public string ConversationMissing { get; }
}
