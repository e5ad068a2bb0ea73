/*
 * Supplies the trigger commands for DataBaseWindow: the window type is fixed, and the command list
 * comes in through the constructor, which rejects a null list.
 */
using Prisarix.Platform.WindowCommandsCallback;
using Prisarix.Utils;
using System.Collections.Generic;
using Prisarix.Platform.Platform;

namespace Prisarix.Data.Forms.WPF;

[Component]
public sealed class DataBaseWindowCommandProvider : IWindowTriggerCommandProvider
{
    private readonly IReadOnlyList<IDataBaseWindowTriggerCommand> _commands;

    public System.Type WindowType { get; } = typeof(DataBaseWindow);


    public DataBaseWindowCommandProvider(IReadOnlyList<IDataBaseWindowTriggerCommand> commands)
    {
        Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));
        _commands = commands;
    }

    /// <summary>
    /// Returns the injected list itself; IReadOnlyList covariance lets it pass as a list of the
    /// base command type.
    /// </summary>
    public IReadOnlyList<IWindowTriggerCommand> GetCommands() => _commands;
}
