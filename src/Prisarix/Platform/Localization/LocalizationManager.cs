/*
 * Keeps one localization dictionary per enum type and turns values into display text through them.
 * The static constructor scans loaded types for LocalizationEnumAttribute and creates their
 * dictionaries, which the loader then fills through Dictionaries. A dictionary for any other enum
 * is created on first use by building LocalizationDictionary for that type through reflection, and
 * so holds only default texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Platform.Localization;

public static class LocalizationManager
{
    /// <summary>
    /// Cache keyed by enum type; an entry is created once and reused by every later Localize call.
    /// </summary>
    private static readonly Dictionary<Type, ILocalizationDictionary> LocalizationDictionaries; 
    
    static LocalizationManager()
    {
        LocalizationDictionaries = new Dictionary<Type, ILocalizationDictionary>();
        Initialize();
    }

    public static string Localize(object key)
    {
        // Order of checks: strings pass through, null gives an empty string, non-enum values use
        // ToString, and only enums are looked up.
        if (key is string s)
        {
            return s;
        }

        if (key == null)
        {
            return string.Empty;
        }

        Type enumType = key.GetType();
        if (!enumType.IsEnum)
        {
            return key.ToString();
        }

        ILocalizationDictionary? localizationDictionary = LoadDictionary(enumType);
        if (localizationDictionary == null)
        {
            throw new NullReferenceException("enumManager in Localize in LocalizationManager");
        }
        return localizationDictionary.Localize(key);
    }

    public static string Localize<T>(T key) where T : struct
    {
        Type enumType = typeof(T);
        if (!enumType.IsEnum)
        {
            // A non-enum struct, such as an int, is returned as its ToString text.
            return key.ToString();
        }

        var localizationDictionary = LoadDictionary<T>();
        if (localizationDictionary == null)
        {
            throw new NullReferenceException("enumManager in Localize in LocalizationManager");
        }
        return localizationDictionary.Localize(key);
    }

    /// <summary>
    /// The display text of an enum value, as <see cref="Localize{T}(T)"/> gives it; the name the
    /// Electrica and CAE objects call it by.
    /// </summary>
    public static string GetLocalizedString<T>(T key) where T : struct
    {
        return Localize(key);
    }

    public static string Format(string format, params object[] args)
    {
        // Each argument goes through Localize first: for Format("{0}: {1}", Mode.Auto, 5) the enum
        // becomes its display text and 5 becomes "5".
        object[] localizedArgs = args.Select(Localize).Cast<object>().ToArray();
        return string.Format(format, localizedArgs);
    }

    public static IEnumerable<ILocalizationDictionary> Dictionaries => LocalizationDictionaries.Values;

    private static void Initialize()
    {
        LocalizationDictionaries.Clear();
        foreach (Type type in AppDomain.CurrentDomain.LoadTypesWithAttribute(typeof(LocalizationEnumAttribute)))
        {
            LoadDictionary(type);
        }
    }

    private static LocalizationDictionary<T> LoadDictionary<T>() where T : struct
    {
        // The cast holds because LoadDictionary(Type) builds LocalizationDictionary of that same
        // type for every entry it adds.
        return (LocalizationDictionary<T>)LoadDictionary(typeof(T));
    }

    private static ILocalizationDictionary LoadDictionary([NotNull] Type enumType)
    {
        if (!LocalizationDictionaries.TryGetValue(enumType, out var localizationDictionary))
        {
            localizationDictionary =
                typeof(LocalizationDictionary<>).MakeGenericType(enumType)
                    .GetConstructor(new[] { typeof(Type) })
                    .Invoke(new object[] { enumType }) as ILocalizationDictionary;
            LocalizationDictionaries.Add(enumType, localizationDictionary);
        }

        return localizationDictionary;
    }
}
