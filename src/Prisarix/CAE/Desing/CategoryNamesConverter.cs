/*
 * Supplies the category names listed by a non-exclusive value-list converter, taken from a
 * categories cache that the platform resolves once when the converter is built.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Module;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.CAE.Desing;

/// <summary>
/// Класс-конструктор элемента <see cref="CategoryNamesConverter"/>
/// </summary>
public sealed class CategoryNamesConverter : ValueListConverterNonExclusive<object, string>
{
    /// <summary>
    /// Кэш категорий
    /// </summary>
    private readonly ICategoriesCache _categoriesCache;

    public CategoryNamesConverter()
    {
        _categoriesCache = CwPlatform.ResolveNotNull<ICategoriesCache>();
    }

    /// <inheritdoc />
    protected override List<string> GetValues(object objects)
    {
        // A new list is built from the cache on every call.
        return _categoriesCache.Cache.ToList();
    }
}
