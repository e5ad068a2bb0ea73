using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// Serves as the base for connections to one kind of provider's service.
/// </summary>
internal abstract class ProviderConnection : Disposable
{
    /// <summary>
    /// Creates a client for the provider's service once the connection is known to be usable.
    /// </summary>
    /// <param name="options">Tunes the client.</param>
    /// <returns>The client.</returns>
    protected abstract IModelClient CreateClientCore(ModelClientOptions options);

    /// <summary>
    /// Creates a client which holds to the provider's service.
    /// </summary>
    /// <param name="options">Tunes the client.</param>
    /// <returns>The client.</returns>
    public IModelClient CreateClient(ModelClientOptions options)
    {
        // The disposal check comes after the argument check and before the subclass is called, so
        // CreateClientCore never runs on a disposed connection.
        Guard.ThrowIf.Argument.IsNull(options);
        this.ThrowIfDisposed();
        return this.CreateClientCore(options);
    }
}
