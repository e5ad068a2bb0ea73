/*
 * Records one completed bridge request and its response for a project folder.
 */
using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;
namespace Prisarix.ASU.AiBridge
{
    public interface IBridgeJournal
    {
        void Write(string projectFolder, BridgeRequest request, BridgeResponse response);
    }
}
