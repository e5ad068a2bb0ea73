/*
 * Product prefix getter that chooses by language. English gets one prefix, and every other
 * language value falls through to the default arm's prefix.
 */
using Prisarix.Platform.Application;

namespace Prisarix.Platform.Platform.ProductNameGetters
{
    public sealed class BricsCadProductPrefixGetter : IProductPrefixGetter
    {
        public string GetProductPrefix(ProductLanguage language)
        {
            return language switch
            {
                ProductLanguage.English => "Project Studio CS",
                _ => "Graphia",
            };
        }
    }
}
