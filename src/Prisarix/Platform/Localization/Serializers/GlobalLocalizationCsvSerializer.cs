using System.Collections.Generic;

namespace Prisarix.Platform.Localization.Serializers;

/// <summary>
/// Export and import format that spans all dictionaries, with semicolon-separated columns:
/// dictionary name, identifier, default text, translation.
/// </summary>
public sealed class GlobalLocalizationCsvSerializer : CsvSerializerT<GlobalLocalizationStringInfo>
{
    public GlobalLocalizationCsvSerializer()
    {
        // Must match the separator that SaveElement writes, or every row would fail the
        // four-column check.
        Delimiters = ";";
    }

    public void Serialize(string filePath, IEnumerable<GlobalLocalizationStringInfo> localizationStrings)
    {
        Serialize(filePath, localizationStrings, SaveElement);
    }

    public ICollection<GlobalLocalizationStringInfo> Deserialize(string filePath)
    {
        return Deserialize(filePath, LoadElement);
    }

    private string SaveElement(GlobalLocalizationStringInfo localizationStringInfo)
    {
        // Every column is quoted with its quotes doubled, so a semicolon, quote or line break in a
        // text reads back as part of it.
        return $"\"{Escape(localizationStringInfo.DictionaryName)}\";\"{Escape(localizationStringInfo.Identifier)}\";\"{Escape(localizationStringInfo.DefaultValue)}\";\"{Escape(localizationStringInfo.Value)}\"";
    }

    private GlobalLocalizationStringInfo? LoadElement(string[] parts)
    {
        // Rows with any other column count are dropped, including unquoted rows whose text
        // contains a semicolon.
        if (parts.Length != 4)
        {
            return null;
        }
        string valueType = parts[0];
        string identifier = parts[1];
        string defaultValue = parts[2];
        string value = parts[3];

        // An empty translation is allowed, but every key column and the default text must be
        // present.
        if (string.IsNullOrEmpty(valueType) || string.IsNullOrEmpty(identifier) || string.IsNullOrEmpty(defaultValue))
        {
            return null;
        }

        return new GlobalLocalizationStringInfo(valueType, identifier, defaultValue)
        {
            Value = value
        };
    }
}
