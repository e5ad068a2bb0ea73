/*
 * Gathers two category constants as aliases of PlatformLocalizationDictionary members, so callers
 * can name them from this namespace.
 */
namespace Prisarix.CAE.Db.DbObjects
{
    public static class DbCategoryList
    {
        public const PlatformLocalizationDictionary ScsShellCategory = PlatformLocalizationDictionary.ScsShellCategory;
        public const PlatformLocalizationDictionary DbMaterialCategory = PlatformLocalizationDictionary.DbMaterialCategory;
    }
}
