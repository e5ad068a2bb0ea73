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
    /// Short form of <see cref="GetLocalizedString{T}"/>: the text of an enum key in the current
    /// language.
    /// </summary>
    public static string Localize<T>(this T enumValue) where T : struct
    {
        return LocalizationManager.Localize(enumValue);
    }
}
