/*
 * Begins and ends a lifetime scope keyed by a ScopeComponentAttribute subtype.
 */
namespace Prisarix.Platform.Platform;

public interface IScopeComponentManager
{
	void BeginLifetimeScope<T>() where T : ScopeComponentAttribute;

	void EndLifetimeScope<T>() where T : ScopeComponentAttribute;
}
