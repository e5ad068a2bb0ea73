namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// The room the excluded earlier messages get in the model input: a total
/// length, one part of which is set aside for the messages' text, so the
/// attachments cannot crowd it out.
/// </summary>
internal sealed record EarlierMessagesBudget
{
    private readonly int _length;
    private readonly int _repliesReserve;

    /// <summary>
    /// Initializes a budget.
    /// </summary>
    /// <param name="length">The total length, in characters, not negative.</param>
    /// <param name="repliesReserve">
    /// The part of the length reserved for the replies, from <c>0</c> up to
    /// <paramref name="length"/>.
    /// </param>
    public EarlierMessagesBudget(int length, int repliesReserve)
    {
        // A negative total is rejected here, so a budget always holds a length of at least zero.
        Guard.ThrowIf.Argument.OutOfRange(length, 0, int.MaxValue, nameof(length));
        // Keeping the reserve within the length means the attachments' share, length minus
        // reserve, can never go negative.
        Guard.ThrowIf.Argument.OutOfRange(repliesReserve, 0, length, nameof(repliesReserve));

        _length = length;
        _repliesReserve = repliesReserve;
    }

    /// <summary>
    /// Gets the budget with no room: nothing gets selected.
    /// </summary>
    public static EarlierMessagesBudget None { get; } = new(0, 0);

    /// <summary>
    /// The total length, in characters.
    /// </summary>
    public int Length => _length;

    /// <summary>
    /// The part of the length reserved for the replies, as much as fits.
    /// </summary>
    public int RepliesReserve => _repliesReserve;
}
