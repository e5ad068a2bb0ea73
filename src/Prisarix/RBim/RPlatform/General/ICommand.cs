/*
 * Contract for a runnable command: Invoke receives the ICommandData context and reports a
 * CommandResult, while the other members only describe the command.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface ICommand
    {
        CommandResult Invoke(ICommandData commandData);

        Guid Id { get; }
        string Name { get; }
        string Text { get; }
        string ToolTip { get; }
        string Description { get; }
        string HelpUrl { get; }
    }
}
