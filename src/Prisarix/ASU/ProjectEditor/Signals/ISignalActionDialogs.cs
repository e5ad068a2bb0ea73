using System.Collections.Immutable;

using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Окно действий сигнала.
/// </summary>
public interface ISignalActionDialogs
{
    /// <summary>
    /// Окно для правки действий сигнала: null, если правка отменена.
    /// </summary>
    ImmutableArray<SignalAction>? EditActions(
        string signal,
        ImmutableArray<SignalAction> actions);
}
