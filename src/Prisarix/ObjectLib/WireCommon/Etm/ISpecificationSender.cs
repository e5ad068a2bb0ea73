/*
 * Sends or saves a DocReport specification. directSend defaults to false, and SaveAs returns a
 * bool.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.ObjectLib.WireCommon.Etm;

public interface ISpecificationSender
{
    void Send(bool directSend = false);
    bool SaveAs();
    DocReport Specification { get; }

    SpecificationSenderInfo SenderInfo { get; }
}
