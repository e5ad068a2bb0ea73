using System.Collections.Generic;
using System.Reflection;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Data.Forms;

[Component]
public sealed class FilterControlManager : IFilterControlManager
{
    private readonly IReadOnlyCollection<IFilterControlProvider> _filters;

    /// <summary>
    /// Init a new instance <see cref="FilterControlManager"/>
    /// </summary>
    /// <param name="filters"><see cref="IFilterControlProvider"/> collection</param>
    public FilterControlManager(IReadOnlyCollection<IFilterControlProvider> filters)
    {
        Guard.ThrowIf.Argument.IsNull(filters, nameof(filters));

        _filters = filters;
    }

    /// <summary>
    /// Performs object comparison and returns a component if it matches the filter condition
    /// </summary>
    /// <param name="obj">Object</param>
    /// <returns>The component providing the filter <see cref="IFilterControlProvider"/></returns>
    public IFilterControlProvider? GetFilter(object? obj)
    {
        // Providers are tried in collection order, and the first whose attribute type matches
        // wins. A null object matches none, so null is returned.
        foreach (IFilterControlProvider filter in _filters)
        {
            FilterControlAttribute? filterAttribute = filter.GetType().GetCustomAttribute<FilterControlAttribute>();

            // Each provider must carry FilterControlAttribute. A provider without it throws once
            // the loop reaches it.
            Guard.ThrowIf.Variable.IsNull(filterAttribute, nameof(filterAttribute));

            if (filterAttribute.ObjectType.IsInstanceOfType(obj))
            {
                return filter;
            }
        }

        return null;
    }
}
