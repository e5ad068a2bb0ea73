namespace Prisarix.AgentChat.Memory;

/// <summary>Numeric settings of agent memory.</summary>
internal sealed record MemoryOptions
{
    /// <summary>Creates the current settings.</summary>
    public MemoryOptions(int maxCharacters)
    {
        // Zero or a negative limit would reject every remembered line, so it is refused here.
        Guard.ThrowIf.Argument.NegativeOrZero(maxCharacters);
        MaxCharacters = maxCharacters;
    }

    /// <summary>The largest size of one memory in characters - the product's one and the project's one independently.</summary>
    public int MaxCharacters { get; }
}
