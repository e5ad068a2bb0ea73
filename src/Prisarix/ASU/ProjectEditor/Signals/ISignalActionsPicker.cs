using System.Collections.Immutable;

using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Окно выбора команд для сигнала.
/// </summary>
public interface ISignalActionsPicker
{
    /// <summary>
    /// Окно для выбора команд: null, если выбор отменен.
    /// </summary>
    ImmutableArray<SignalAction>? PickActions();
}
