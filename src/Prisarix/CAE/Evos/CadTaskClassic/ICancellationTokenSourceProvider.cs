/*
 * Supplies a cancellation token source to callers inside this assembly.
 */
using System.Threading;

namespace Prisarix.CAE.Evos.CadTaskClassic;

internal interface ICancellationTokenSourceProvider
{
    CancellationTokenSource CancellationTokenSource { get; }
}
