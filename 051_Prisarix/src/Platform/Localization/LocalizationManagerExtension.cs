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
}
