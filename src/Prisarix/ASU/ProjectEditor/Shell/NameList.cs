/*
 * Joins up to ten names with commas. For more, it appends a localized suffix with the rest: 12
 * names give the first ten plus 2.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Shell;

internal static class NameList
{
    private const int Named = 10;

    public static string Of(ImmutableArray<string> names)
    {
        var named = string.Join(", ", names.Take(Named));
        return names.Length <= Named
            ? named
            : named + " " + string.Format(EditorShellLocalizationDictionary.ИЕщё_0.GetLocalizedString(),
                names.Length - Named);
    }
}
