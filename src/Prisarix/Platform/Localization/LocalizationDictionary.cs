/*
 * Maps the values of one enum type to localization entries and turns a value into display text.
 * The constructor reads the dictionary name from the enum's LocalizationEnumAttribute. It then
 * makes one entry per public member carrying DefaultLocalizeValueAttribute, keyed by value,
 * holding the member name and default text. The entries are shared objects: the loader writes
 * translations into their Value and Localize reads them back, so a later load shows up without
 * rebuilding the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Platform.Localization;

public sealed class LocalizationDictionary<T> : ILocalizationDictionary where T : struct
{
    private string _dictionaryName;
    private Type _type;
    private readonly Dictionary<T, LocalizationStringInfo> _localizeEnumValues = new Dictionary<T, LocalizationStringInfo>();

    public LocalizationDictionary(Type enumType)
    {
        // Type must be set before InitializeDefaultEnumValues, which reads its fields.
        Type = enumType;
        InitializeDefaultEnumValues();
    }

    public string Localize(object enumValue)
    {
        return Localize((T)enumValue);
    }

    /// <summary>
    /// Counts only entries with a non-blank translation, for the loader's percentage trace, while
    /// Count includes untranslated ones.
    /// </summary>
    public int ValueCount => _localizeEnumValues.Values.Count(value => !string.IsNullOrWhiteSpace(value.Value));

    public IEnumerable<LocalizationStringInfo> Values => _localizeEnumValues.Values;

    public int Count => _localizeEnumValues.Values.Count;

    /// <summary>
    /// Example: a member Speed with default text "Speed" and no translation gives "Speed"; once a
    /// loaded Value is non-empty it wins; a member without the attribute, or a number outside the
    /// enum, falls back to ToString.
    /// </summary>
    public string Localize(T enumValue)
    {
        string? result;
        if (_localizeEnumValues.TryGetValue(enumValue, out var localizationStringInfo))
        {
            if (localizationStringInfo == null)
            {
                return string.Empty;
            }
            result = string.IsNullOrEmpty(localizationStringInfo.Value)
                ? localizationStringInfo.DefaultValue
                : localizationStringInfo.Value;
        }
        else
        {
            result = enumValue.ToString();
        }

        return result;
    }

    public Type Type
    {
        get => _type;
        private set
        {
            _type = value;
            // Without LocalizationEnumAttribute the name stays unset and DictionaryName gives an
            // empty string.
            if (_type.GetCustomAttributes(typeof(LocalizationEnumAttribute), true) is not LocalizationEnumAttribute[] vals || vals.Length == 0)
            {
                return;
            }
            _dictionaryName = vals[0].DictionaryName;
        }
    }

    public string DictionaryName => _dictionaryName ?? string.Empty;
   
    private void InitializeDefaultEnumValues()
    {
        foreach (FieldInfo fieldInfo in Type.GetFields(BindingFlags.Static | BindingFlags.Public))
        {
            if (fieldInfo.GetCustomAttributes(typeof(DefaultLocalizeValueAttribute), false) is not DefaultLocalizeValueAttribute[] attributes || attributes.Length == 0)
            {
                continue;
            }
            
            if (attributes[0] is not DefaultLocalizeValueAttribute attribute)
            {
                continue;
            }

            var enumValue = (T)fieldInfo.GetValue(null);

            string? stringValue = enumValue.ToString();
            Guard.ThrowIf.Variable.IsNull(stringValue);

            // Two member names with the same numeric value both reach this point; the first one
            // keeps its entry.
            _localizeEnumValues.TryAdd(enumValue, new LocalizationStringInfo(stringValue, attribute.DefaultLocalizeValue));
        }
    }
}
