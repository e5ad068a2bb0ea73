using System;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// Tunes how a model client repeats a failed request.
/// </summary>
internal sealed record RequestRetryOptions
{
    /// <summary>
    /// Gets the largest shift of <see cref="DelayMilliseconds"/> that does not wrap.
    /// </summary>
    private const int LargestShift = 30;

    /// <summary>
    /// Initializes a new instance of the <see cref="RequestRetryOptions"/> class.
    /// </summary>
    /// <param name="retries">Retries after the first attempt.</param>
    /// <param name="delayMilliseconds">The pause before the first retry, in milliseconds.</param>
    /// <param name="maxDelayMilliseconds">The upper bound on any single pause, in milliseconds.</param>
    public RequestRetryOptions(int retries, int delayMilliseconds, int maxDelayMilliseconds)
    {
        // The upper bound keeps Attempts, which adds one, from overflowing int.
        Guard.ThrowIf.Argument.OutOfRange(retries, 0, int.MaxValue - 1, nameof(retries));
        // A zero delay would leave doubling stuck at zero, so both delays must be positive.
        Guard.ThrowIf.Argument.NegativeOrZero(delayMilliseconds, nameof(delayMilliseconds));
        Guard.ThrowIf.Argument.NegativeOrZero(maxDelayMilliseconds, nameof(maxDelayMilliseconds));

        Retries = retries;
        DelayMilliseconds = delayMilliseconds;
        MaxDelayMilliseconds = maxDelayMilliseconds;
    }

    /// <summary>
    /// Gets the retries after the first attempt.
    /// </summary>
    public int Retries { get; }

    /// <summary>
    /// Gets the pause before the first retry, in milliseconds.
    /// </summary>
    public int DelayMilliseconds { get; }

    /// <summary>
    /// Gets the upper bound on any single pause, in milliseconds.
    /// </summary>
    public int MaxDelayMilliseconds { get; }

    /// <summary>
    /// Gets the total number of attempts.
    /// </summary>
    internal int Attempts => this.Retries + 1;

    /// <summary>
    /// Reads how long to pause before the next attempt, doubling the pause with every retry and
    /// capping it at <see cref="MaxDelayMilliseconds"/>, or obeying the provider when it asked
    /// for a particular moment.
    /// </summary>
    /// <param name="retry">The number of the retry about to be made, counting from zero.</param>
    /// <param name="failure">The failure being settled.</param>
    /// <returns>The pause, or nothing to give up.</returns>
    internal TimeSpan? FindPause(int retry, ModelProviderException failure)
    {
        Guard.ThrowIf.Argument.IsNull(failure);
        // Permanent failures and exhausted retries give up at once, whatever the provider asked
        // for.
        if (!failure.IsTransient || retry >= this.Retries)
        {
            return null;
        }

        // A service may ask for quiet for longer than it would take to send more: obeying that
        // would trade a settled failure for a client which has stopped working.
        var limit = TimeSpan.FromMilliseconds(this.MaxDelayMilliseconds);
        if (failure.RetryAfter is { } asked)
        {
            // A wait the provider asks for that exceeds the cap ends the retries instead of being
            // shortened, since an earlier attempt would only be refused again.
            return asked <= limit ? asked : null;
        }

        // The shift is done in long so it cannot wrap: with 500 ms and a cap of 8000 ms, retries 0
        // to 5 pause 500, 1000, 2000, 4000, 8000, 8000. Past 30 shifts the cap applies directly.
        return TimeSpan.FromMilliseconds(
            retry <= LargestShift ? Math.Min((long)this.DelayMilliseconds << retry, this.MaxDelayMilliseconds) : this.MaxDelayMilliseconds
        );
    }
}
