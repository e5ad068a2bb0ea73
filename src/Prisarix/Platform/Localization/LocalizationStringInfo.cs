/*
 * One localizable text: the enum member name as identifier, its default text, and the translated
 * Value, which stays empty until translated.
 */
namespace Prisarix.Platform.Localization;

public class LocalizationStringInfo
{
    [JetBrains.Annotations.UsedImplicitly]
    public string Identifier { get; set; } = string.Empty;

    [JetBrains.Annotations.UsedImplicitly]
    public string DefaultValue { get; set; } = string.Empty;

    [JetBrains.Annotations.UsedImplicitly]
    public string Value { get; set; } = string.Empty;

    public LocalizationStringInfo(string identifier, string defaultValue)
    {
        Guard.ThrowIf.Argument.IsNull(defaultValue);
        Guard.ThrowIf.Argument.IsNull(identifier);

        Identifier = identifier;
        DefaultValue = defaultValue;
    }

    /// <summary>
    /// Parameterless constructor needed by XmlSerializer when reading dictionary files.
    /// </summary>
    public LocalizationStringInfo()
    {
    }
}
