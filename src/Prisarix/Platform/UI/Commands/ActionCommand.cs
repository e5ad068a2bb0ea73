using System;

namespace Prisarix.Platform.UI.Commands
{
    /// <summary>
    /// A command that is always enabled and runs a delegate (a dialog's button, say).
    /// </summary>
    public sealed class ActionCommand : RelayCommand
    {
        public ActionCommand(Action<object> execute)
            : base(execute)
        {
        }
    }
}
