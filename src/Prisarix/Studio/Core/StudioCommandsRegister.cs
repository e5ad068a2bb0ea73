using System;
using System.Collections.Generic;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Studio.Core
{
    /// <summary>
    /// The studio's commands by type: each command type asked for is made once, through the container (so a command
    /// gets the services its constructor asks for), and the same command is handed out after that. A type that is not
    /// a studio command gives null.
    /// </summary>
    [Component]
    public sealed class StudioCommandsRegister : IStudioCommandsRegister
    {
        private readonly IContainer _container;
        private readonly Dictionary<Type, ICommand> _commands = new Dictionary<Type, ICommand>();

        public StudioCommandsRegister(IContainer container)
        {
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));
            _container = container;
        }

        public ICommand GetCommand(Type commandType)
        {
            Guard.ThrowIf.Argument.IsNull(commandType, nameof(commandType));
            if (!typeof(ICommand).IsAssignableFrom(commandType) || commandType.IsAbstract || commandType.IsInterface)
            {
                return null;
            }

            lock (_commands)
            {
                if (!_commands.TryGetValue(commandType, out var command))
                {
                    command = (ICommand)_container.Resolve(commandType);
                    _commands.Add(commandType, command);
                }

                return command;
            }
        }
    }
}
