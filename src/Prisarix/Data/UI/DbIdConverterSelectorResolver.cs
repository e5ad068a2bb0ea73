/*
 * Hands out IObjectTypeSelector instances of a requested type, resolved from the injected
 * container with the edited object passed to Resolve.
 */
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Data.UI;

[Component]
public sealed class DbIdConverterSelectorResolver: IDbIdConverterSelectorResolver
{
    private readonly IContainer _container;

    public DbIdConverterSelectorResolver(IContainer container)
    {
        // A null container is rejected at construction.
        Guard.ThrowIf.Argument.IsNull(container, nameof(container));
        _container = container;
    }

    public IObjectTypeSelector GetSelector<TD>(object obj) where TD : IObjectTypeSelector => _container.Resolve<TD>(obj);
}
