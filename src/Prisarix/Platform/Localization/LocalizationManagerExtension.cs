namespace Prisarix.Platform.Localization;

public static class LocalizationManagerExtension
{
    /// <summary>
    /// Extension form of LocalizationManager.Localize for enum values.
    /// </summary>
    public static string GetLocalizedString<T>(this T enumValue) where T : struct
    {
        return LocalizationManager.Localize(enumValue);
    }

    /// <summary>
    /// Same as <see cref="GetLocalizedString{T}"/>: the localized text of an enum value.
    /// </summary>
    public static string Localize<T>(this T enumValue) where T : struct
    {
        return LocalizationManager.Localize(enumValue);
    }

    /// <summary>
    /// The localized text of a localization key given as an object (an enum value; a string is
    /// returned as it is).
    /// </summary>
    public static string Localize(this object key)
    {
        return LocalizationManager.Localize(key);
    }
}
