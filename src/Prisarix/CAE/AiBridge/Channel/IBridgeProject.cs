/*
 * Opens a bridge session typed by a reference-type context.
 */
namespace Prisarix.CAE.AiBridge.Channel;

public interface IBridgeProject<TContext> where TContext : class
{
    BridgeSession<TContext> Open();
}
