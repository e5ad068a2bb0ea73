/*
 * Blocks the calling thread for a fixed 100 milliseconds on each BlockThread call; Interrupt does
 * nothing and no state is kept between calls.
 */
using System.Threading;

namespace Prisarix.CAE.Evos.CadTaskClassic;

internal sealed class FallbackThreadBlocker : IThreadBlocker
{
    private const int FallbackThreadDelayInMilliseconds = 100;

    /// <inheritdoc />
    public void Interrupt()
    {
    }

    /// <inheritdoc />
    public void BlockThread(CancellationTokenSource tokenSource)
    {
        Thread.Sleep(FallbackThreadDelayInMilliseconds);
    }
}
