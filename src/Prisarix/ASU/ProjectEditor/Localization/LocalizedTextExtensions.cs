using System.Globalization;

namespace Prisarix.ASU.ProjectEditor.Localization;

/// <summary>
/// Filling of the editor's localized texts with their arguments.
/// </summary>
public static class LocalizedTextExtensions
{
    /// <summary>
    /// The localized text <paramref name="text"/> with its placeholders <c>{0}</c>, <c>{1}</c>… replaced by
    /// <paramref name="args"/>, formatted in the current culture.
    /// </summary>
    public static string Format(this string text, params object[] args)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsNull(args);

        return string.Format(CultureInfo.CurrentCulture, text, args);
    }
}
