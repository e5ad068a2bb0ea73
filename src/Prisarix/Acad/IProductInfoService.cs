/*
 * Returns the product prefix string for a given product language.
 */
using Prisarix.Platform.Application;

namespace Prisarix.Acad;

public interface IProductInfoService
{
    string GetProductPrefix(ProductLanguage language);
}
