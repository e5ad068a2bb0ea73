/*
 * Blocks a thread with a cancellation token source, and exposes an interrupt.
 */
using System.Threading;

namespace Prisarix.CAE.Evos.CadTaskClassic;

public interface IThreadBlocker
{
    void Interrupt();
    void BlockThread(CancellationTokenSource tokenSource);
}
