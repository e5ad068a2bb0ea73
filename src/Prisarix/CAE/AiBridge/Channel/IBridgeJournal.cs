/*
 * Records a request together with its response under a given project folder.
 */
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge.Channel;

public interface IBridgeJournal
{
    void Write(string projectFolder, BridgeRequest request, BridgeResponse response);
}
