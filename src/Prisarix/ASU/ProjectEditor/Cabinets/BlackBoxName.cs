using System;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     The title of the cabinet that takes the signals unplaced by any cabinet.
/// </summary>
public static class BlackBoxName
{
    /// <summary>
    ///     The title of the cabinet that unplaced signals belong to.
    /// </summary>
    public static string Text =>
        AsuProjectEditorLocalizationDictionary.ЧерныйЯщик.GetLocalizedString();

    /// <summary>
    ///     Whether the given title is the title of the cabinet that unplaced signals belong to.
    /// </summary>
    public static bool Matches(string text)
    {
        // A null title is rejected rather than treated as a mismatch, since trimming would throw
        // anyway.
        Guard.ThrowIf.Argument.IsNull(text);

        // Surrounding spaces and letter case are ignored, and the comparison follows the current
        // culture, so " black box " matches a title of "Black Box" in the same language.
        return string.Equals(text.Trim(), Text, StringComparison.CurrentCultureIgnoreCase);
    }
}
