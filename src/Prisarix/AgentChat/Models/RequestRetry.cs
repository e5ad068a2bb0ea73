namespace Prisarix.AgentChat.Models;

/// <summary>
/// Reports that a failed request is being repeated.
/// </summary>
internal sealed record RequestRetry : ModelEvent
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RequestRetry"/> class.
    /// </summary>
    /// <param name="attempt"><inheritdoc cref="Attempt" path="/summary"/></param>
    /// <param name="attempts"><inheritdoc cref="Attempts" path="/summary"/></param>
    public RequestRetry(int attempt, int attempts)
    {
        Attempt = attempt;
        Attempts = attempts;
    }

    /// <summary>
    /// Gets the number of the attempt about to be made, counting retries only.
    /// </summary>
    private int Attempt { get; }

    /// <summary>
    /// Gets the number of attempts remaining, the current one included.
    /// </summary>
    private int Attempts { get; }

    /// <inheritdoc />
    internal override void ApplyTo(IModelEventSink sink)
    {
        Guard.ThrowIf.Argument.IsNull(sink);

        // Both values are passed on as given; the constructor accepts any numbers.
        sink.OnRetry(this.Attempt, this.Attempts);
    }
}
