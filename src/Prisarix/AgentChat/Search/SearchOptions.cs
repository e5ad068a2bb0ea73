namespace Prisarix.AgentChat.Search;

/// <summary>
/// How much a conversation search may give back: the conversations it may name, and how long the text it
/// gives back about each one may be — what the assistant is shown, so that a search over what has been
/// answered all along cannot overflow the context it reads with.
/// </summary>
internal sealed record SearchOptions
{
    /// <param name="maxResults">The conversations to give back at the most; at least one.</param>
    /// <param name="snippetCharacters">How long the text given back about each conversation's matched message may be at the most.</param>
    /// <param name="openCharacters">How long the text given back about an opened conversation may be at the most.</param>
    public SearchOptions(int maxResults, int snippetCharacters, int openCharacters)
    {
        // All three limits must be positive; a zero would let nothing be given back.
        Guard.ThrowIf.Argument.NegativeOrZero(maxResults);
        Guard.ThrowIf.Argument.NegativeOrZero(snippetCharacters);
        Guard.ThrowIf.Argument.NegativeOrZero(openCharacters);

        MaxResults = maxResults;
        SnippetCharacters = snippetCharacters;
        OpenCharacters = openCharacters;
    }

    /// <summary>The conversations to give back at the most.</summary>
    public int MaxResults { get; }

    /// <summary>How long the text given back about each conversation's matched message may be at the most.</summary>
    public int SnippetCharacters { get; }

    /// <summary>How long the text given back about an opened conversation may be at the most.</summary>
    public int OpenCharacters { get; }
}
