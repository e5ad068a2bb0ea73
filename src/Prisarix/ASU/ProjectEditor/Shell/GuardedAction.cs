using System;
using Prisarix.Studio.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>Запускает действие интерфейса: исключение не пробрасывается, а пишется в журнал.</summary>
internal static class GuardedAction
{
    public static void Run(Action action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));
        try { action(); }
        catch (Exception e) { ExceptionLogger.Log(e); }
    }
}
