/*
 * Joins up to ten names with commas and, when more exist, appends a localized suffix formatted
 * with the count of names left out.
 */
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Location
{
    internal static class NameList
    {
        private const int Named = 10;

        public static string Of(ImmutableArray<string> names)
        {
            var text = string.Join(", ", names.Take(Named));
            // Example: 13 names give the first ten joined, a space, then the suffix formatted with
            // 3; ten or fewer give just the joined text.
            return names.Length <= Named ? text
                                         : text + " "
                                             + string.Format
                                                 (AsuProjectEditorLocalizationDictionary.ИЕщё_0
                                                      .GetLocalizedString(),
                                                  names.Length - Named);
        }
    }
}
