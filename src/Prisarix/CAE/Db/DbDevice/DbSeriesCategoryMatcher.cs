/*
 * Compares two series/category providers by folder name. Null, empty and whitespace-only names all
 * count as equal to each other, and any other names must match exactly with an ordinal,
 * case-sensitive comparison.
 */
namespace Prisarix.CAE.Db.DbDevice
{
    public static class DbSeriesCategoryMatcher
    {
        public static bool IsSameSeriesAndCategory(IDbSeriesCategoryProvider first, IDbSeriesCategoryProvider second)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            // Sort is compared first, and the category is checked only when Sort matches.
            return AreSameFolderNames(first.Sort, second.Sort) && AreSameFolderNames(first.DbCategory, second.DbCategory);
        }

        public static bool IsSameCategory(IDbSeriesCategoryProvider first, IDbSeriesCategoryProvider second)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            return AreSameFolderNames(first.DbCategory, second.DbCategory);
        }

        private static bool AreSameFolderNames(string first, string second)
        {
            return string.Equals(Normalize(first), Normalize(second), System.StringComparison.Ordinal);
        }

        private static string Normalize(string folderName)
        {
            // Example: null and "  " both become empty and match, while "A" and "a" differ, and so
            // do "A " and "A", since nothing is trimmed.
            return string.IsNullOrWhiteSpace(folderName) ? string.Empty : folderName;
        }
    }
}
