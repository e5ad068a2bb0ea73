/*
 * Forwards BeginLifetimeScope and EndLifetimeScope to the injected container, so components can
 * open and close a scope for a scope attribute type. Each Begin must be matched by an End with the
 * same type argument. Ending a scope that was never begun throws from the container's scope
 * lookup.
 */
using Guard;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    // ReSharper disable once UnusedType.Global
    [Component]
    public sealed class ScopeComponentManager : IScopeComponentManager
    {
        private readonly IContainer _container;

        public ScopeComponentManager(IContainer container)
        {
            ThrowIf.Argument.IsNull(container, nameof(container));
            _container = container;
        }

        public void BeginLifetimeScope<T>() where T : ScopeComponentAttribute
        {
            _container.BeginLifetimeScope<T>();
        }

        public void EndLifetimeScope<T>() where T : ScopeComponentAttribute
        {
            _container.EndLifetimeScope<T>();
        }
    }
}
