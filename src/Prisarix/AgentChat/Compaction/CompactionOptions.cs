namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Options for a compaction.
/// </summary>
internal sealed record CompactionOptions
{
    private readonly double _prepareShare;
    private readonly double _waitShare;
    private readonly double _tailShare;
    private readonly double _earlierMessagesShare;
    private readonly double _earlierRepliesShare;
    private readonly double _charactersPerToken;

    /// <summary>
    /// Initializes a new instance of the <see cref="CompactionOptions"/> class.
    /// </summary>
    /// <param name="prepareShare">
    /// Minimum portion of the context window that can be filled before <see cref="Summarizer"/> is engaged.
    /// It can not exceed 1.
    /// </param>
    /// <param name="waitShare">
    /// Portion of the context window that can be filled before waiting for the
    /// <see cref="ConversationStore"/> until compaction has finished. It can not exceed 1.
    /// </param>
    /// <param name="tailShare">
    /// Portion of the context window for the newest conversation. It can not exceed 1.
    /// </param>
    /// <param name="earlierMessagesShare">
    /// Portion of the context window for the messages before the tail. It can not exceed 1.
    /// </param>
    /// <param name="earlierRepliesShare">
    /// Portion of the messages before the tail that can be answers. It can not exceed 1.
    /// </param>
    /// <param name="charactersPerToken">
    /// Characters of text the model can process in a token on average, a positive value.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para><paramref name="prepareShare"/> is outside of the range from 0 (exclusive) to 1.</para>
    /// <para>-or-</para>
    /// <para><paramref name="waitShare"/> is outside of the range from 0 (exclusive) to 1.</para>
    /// <para>-or-</para>
    /// <para><paramref name="tailShare"/> is outside of the range from 0 (exclusive) to 1.</para>
    /// <para>-or-</para>
    /// <para><paramref name="earlierMessagesShare"/> is outside of the range from 0 to 1.</para>
    /// <para>-or-</para>
    /// <para><paramref name="earlierRepliesShare"/> is outside of the range from 0 to 1.</para>
    /// <para>-or-</para>
    /// <para><paramref name="charactersPerToken"/> is negative or zero.</para>
    /// </exception>
    public CompactionOptions(
        double prepareShare,
        double waitShare,
        double tailShare,
        double earlierMessagesShare,
        double earlierRepliesShare,
        double charactersPerToken)
    {
        // Checking for zero first makes the three fill shares strictly positive, while the two
        // earlier shares below may be exactly 0.
        Guard.ThrowIf.Argument.NegativeOrZero(prepareShare);
        Guard.ThrowIf.Argument.OutOfRange(prepareShare, 0.0, 1.0);
        Guard.ThrowIf.Argument.NegativeOrZero(waitShare);
        Guard.ThrowIf.Argument.OutOfRange(waitShare, 0.0, 1.0);
        Guard.ThrowIf.Argument.NegativeOrZero(tailShare);
        Guard.ThrowIf.Argument.OutOfRange(tailShare, 0.0, 1.0);
        Guard.ThrowIf.Argument.OutOfRange(earlierMessagesShare, 0.0, 1.0);
        Guard.ThrowIf.Argument.OutOfRange(earlierRepliesShare, 0.0, 1.0);
        // A zero value would make every character-based budget zero, and a negative one would make
        // it negative.
        Guard.ThrowIf.Argument.NegativeOrZero(charactersPerToken);
        _prepareShare = prepareShare;
        _waitShare = waitShare;
        _tailShare = tailShare;
        _earlierMessagesShare = earlierMessagesShare;
        _earlierRepliesShare = earlierRepliesShare;
        _charactersPerToken = charactersPerToken;
    }

    /// <summary>
    /// Gets the minimum portion of the context window that can be filled before <see cref="Summarizer"/> is engaged.
    /// </summary>
    public double PrepareShare => _prepareShare;

    /// <summary>
    /// Gets the portion of the context window that can be filled before waiting for the <see cref="ConversationStore"/>
    /// until compaction has finished.
    /// </summary>
    public double WaitShare => _waitShare;

    /// <summary>
    /// Gets the portion of the context window for the newest conversation.
    /// </summary>
    public double TailShare => _tailShare;

    /// <summary>
    /// Gets the portion of the context window for the messages before the tail.
    /// </summary>
    public double EarlierMessagesShare => _earlierMessagesShare;

    /// <summary>
    /// Gets the portion of the messages before the tail that can be answers.
    /// </summary>
    public double EarlierRepliesShare => _earlierRepliesShare;

    /// <summary>
    /// Gets the characters of text the model can process in a token on average.
    /// </summary>
    public double CharactersPerToken => _charactersPerToken;
}
