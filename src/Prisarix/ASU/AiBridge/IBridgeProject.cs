/*
 * Opens a bridge session: a disposable holding the assistant context and project folder.
 */
namespace Prisarix.ASU.AiBridge
{
    public interface IBridgeProject
    {
        BridgeSession Open();
    }
}
