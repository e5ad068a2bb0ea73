using System;
using Prisarix.ASU.Core.ProjectModel.Store;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// <see cref="IMenuCommandRunner"/> студии: вызов команды кладут в
/// <see cref="IDeferredActions"/> — выполняется после щелчка меню через
/// <see cref="GuardedAction.Run"/>.
/// </summary>
internal sealed class AfterClickMenuCommandRunner : IMenuCommandRunner
{
    private readonly IDeferredActions _deferred;

    public AfterClickMenuCommandRunner(IDeferredActions deferred)
    {
        Guard.ThrowIf.Argument.IsNull(deferred);
        _deferred = deferred;
    }

    public void Run(Action command)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        // The command is not run during the menu click; it is queued and then wrapped by
        // GuardedAction.Run when the deferred actions execute.
        _deferred.Post(() => GuardedAction.Run(command));
    }
}
