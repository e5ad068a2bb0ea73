using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.CadContexMenu.BreakSenderReceiver;

/// <summary>
/// Context menu command that breaks the pairing of the selected linear detector sender and receiver; the builder receives it through this interface.
/// </summary>
public interface IBreakSenderReceiverCadCommand : ICadCommand
{
}
