namespace Eldeza.Cds.Core.Tools.Generators;

/// <summary>
/// Options for ValidNameGenerator; by default no suffix, leading "I" removed, duplicates allowed.
/// </summary>
public sealed class ValidNameGeneratorConfig
{
    public string Suffix { get; set; } = string.Empty;

    public bool RemoveI { get; set; } = true;

    public bool ThrowExceptionOnDuplicates { get; set; }
}
