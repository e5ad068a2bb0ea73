namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
/// What a signal is called: its name, measuring range and connection scheme.
/// </summary>
public sealed record AsuSignalText(string Name, AsuSignalRange Range, string ConnectionScheme)
{
    /// <summary>
    /// The text with nothing written.
    /// </summary>
    public static AsuSignalText Empty { get; } = new(string.Empty, AsuSignalRange.Empty, string.Empty);

    /// <summary>
    /// Whether nothing of the text is written.
    /// </summary>
    public bool IsEmpty => Name.Length == 0 && Range.IsEmpty && ConnectionScheme.Length == 0;

    /// <summary>
    /// The text with the values given; a null value keeps the current one.
    /// </summary>
    public AsuSignalText With(string? name = null, AsuSignalRange? range = null, string? scheme = null) =>
        new(name ?? Name, range ?? Range, scheme ?? ConnectionScheme);
}
