namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Represents the portion of the context window in <see cref="Conversation"/> that can already be filled.
/// </summary>
internal sealed record ContextFill
{
    private readonly int _tokens;
    private readonly int _window;

    /// <summary>
    /// Initializes a new instance of the <see cref="ContextFill"/> class.
    /// </summary>
    /// <param name="tokens">A number of tokens of <see cref="Conversation"/>.</param>
    /// <param name="window">A number of tokens in the context window of the model receiving the conversation.</param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para><paramref name="tokens"/> is negative.</para>
    /// <para>-or-</para>
    /// <para><paramref name="window"/> is zero or negative.</para>
    /// </exception>
    public ContextFill(int tokens, int window)
    {
        // Zero tokens is allowed, for an empty conversation, while the window must be positive
        // because the fill is measured against it.
        Guard.ThrowIf.Argument.OutOfRange(tokens, 0, int.MaxValue);
        Guard.ThrowIf.Argument.NegativeOrZero(window);
        _tokens = tokens;
        _window = window;
    }

    /// <summary>
    /// Gets a number of tokens estimated for <see cref="Conversation"/>.
    /// </summary>
    public int Tokens => _tokens;

    /// <summary>
    /// Gets the number of tokens in the context window of the model receiving the conversation.
    /// </summary>
    public int Window => _window;
}
