/*
 * Declares a parameterless Deserialize that returns a dictionary of string keys to string values.
 */
using System.Collections.Generic;

namespace Prisarix.RbimExchange.Import.CategoriesTools
{
    public interface ICategorySerializer
    {
        Dictionary<string, string> Deserialize();
    }
}
