using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для BuiltInCategory
    /// </summary>
    public static class BuiltInCategoryExtensions
    {
        /// <summary>
        /// Преобразовать категорию BuiltInCategory в категорию Prisarix
        /// </summary>
        /// <param name="category">Категория BuiltInCategory</param>
        /// <returns>Категория Prisarix</returns>
        public static RevitElementId ToRevitElementId(this BuiltInCategory category)
        {
            // The built-in category enum value is used directly as the id, so negative values such
            // as category ids pass through unchanged.
            return new RevitElementId((int)category);
        }

    }
}
