using System.Collections.Generic;

namespace Prisarix.Platform.Localization.Serializers;

/// <summary>
/// Per-dictionary CSV with the columns identifier, default text, translation. Rows are written with
/// semicolons.
/// </summary>
public sealed class LocalizationCsvSerializer : CsvSerializerT<LocalizationStringInfo>, ILocalizationSerializer
{
    public LocalizationCsvSerializer()
    {
        // Must match the separator that SaveElement writes.
        Delimiters = ";";
    }

    public void Serialize(string filePath, IEnumerable<LocalizationStringInfo> localizationStrings)
    {
        Serialize(filePath, localizationStrings, SaveElement);
    }

    public ICollection<LocalizationStringInfo> Deserialize(string filePath)
    {
        return Deserialize(filePath, LoadElement);
    }

    private string SaveElement(LocalizationStringInfo localizationStringInfo)
    {
        // Every column is quoted with its quotes doubled, so a semicolon, quote or line break in a
        // text reads back as part of it.
        return $"\"{Escape(localizationStringInfo.Identifier)}\";\"{Escape(localizationStringInfo.DefaultValue)}\";\"{Escape(localizationStringInfo.Value)}\"";
    }

    private LocalizationStringInfo? LoadElement(string[] parts)
    {
        // A row needs exactly three semicolon-separated fields.
        if (parts.Length != 3)
        {
            return null;
        }
        string value = parts[2];
        string identifier = parts[0];
        string defaultValue = parts[1];

        // Rows with no identifier or no default text are skipped, but an empty translation is
        // kept.
        if (string.IsNullOrEmpty(identifier) || string.IsNullOrEmpty(defaultValue))
        {
            return null;
        }

        return new LocalizationStringInfo(identifier, defaultValue)
        {
            Value = value
        };
    }
}
