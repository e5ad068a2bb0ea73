/*
 * Supplies the command list for DataBaseWindow. The list is given to the constructor, which
 * rejects null, and every GetCommands call returns that same list unchanged.
 */
using System;
using System.Collections.Generic;
using Prisarix.Platform.WindowCommandsCallback;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Data.Forms.WPF
{
    [Component]
    public sealed class DbSpaceCommandProvider: IDbSpaceCommandProvider
    {
        private readonly IReadOnlyList<IDbSpaceDbCommand> _commands;
        public Type WindowType { get; } = typeof(DataBaseWindow);

        public DbSpaceCommandProvider(IReadOnlyList<IDbSpaceDbCommand> commands)
        {
            Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));
            _commands = commands;
        }
        
        public IReadOnlyList<IDbSpaceDbCommand> GetCommands()
        {
            return _commands;
        }
    }
}
