/*
 * Captures the synchronization context of the thread that constructs it, throwing if that thread
 * has none, and registers a factory that builds progress-bar thread blockers over the given dialog
 * stack.
 */
using System.Threading;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.CadTaskClassic;

/// <summary>
/// Интерфейс для работы с cad ui
/// </summary>
[Component]
public class CadUiContext : ICadUiContext
{
    /// <inheritdoc />
    public SynchronizationContext SynchronizationContext { get; } = SynchronizationContext.Current ??
        throw new System.Exception("CadUiContext.SynchronizationContext cannot be null!");

    public CadUiContext(IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack);

        CadTaskConfiguration.UseThreadBlocker(() => new ProgressBarThreadBlocker(dialogStack));
    }
}
