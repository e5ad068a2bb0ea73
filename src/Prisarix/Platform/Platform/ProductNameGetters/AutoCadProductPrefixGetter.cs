/*
 * Product prefix getter that ignores the language argument and always returns one fixed prefix.
 */
using Prisarix.Platform.Application;

namespace Prisarix.Platform.Platform.ProductNameGetters
{
    public sealed class AutoCadProductPrefixGetter : IProductPrefixGetter
    {
        public string GetProductPrefix(ProductLanguage language)
        {
            return "Project Studio CS";
        }
    }
}
