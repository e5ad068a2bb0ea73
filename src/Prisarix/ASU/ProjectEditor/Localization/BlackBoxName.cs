namespace Prisarix.ASU.ProjectEditor.Localization;

using Prisarix.Platform.Localization;
using System;
using Prisarix.Common.Guard;

/// <summary>
/// Наименование черного ящика
/// </summary>
public static class BlackBoxName
{
    /// <summary>
    /// Текст, обозначающий черный ящик
    /// </summary>
    public static string Text => AsuProjectEditorLocalizationDictionary.ЧерныйЯщик.GetLocalizedString();
    /// <summary>
    /// Определяет, является ли текст наименованием черного ящика
    /// </summary>
    /// <param name="text">Текст для проверки</param>
    public static bool Matches(string text)
    {
        // Null is refused; empty or whitespace-only text trims to empty and then only matches if
        // the localized name is also empty.
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        // Surrounding spaces are ignored and case is compared by the current culture, so "  Black
        // Box " matches when the localized name is "black box"; the name itself is looked up again
        // on every call.
        return String.Equals(
            text.Trim(),
            Text,
            StringComparison.CurrentCultureIgnoreCase);
    }
}
