/*
 * Exposes the synchronization context of the CAD user interface.
 */
using System.Threading;

namespace Prisarix.CAE.Evos.CadTaskClassic;

public interface ICadUiContext
{
    SynchronizationContext SynchronizationContext { get; }
}
