/*
 * Auto-activated component that, when constructed, registers each injected command with the
 * register. Each command is wrapped in a callback that runs Execute. Execute asks the support
 * checkers in turn. The first one that rejects the command name is asked to Notify, and the
 * command is not run. The command is invoked only when every checker accepts it, or when there are
 * no checkers. Any exception from a checker or the command is logged and not rethrown.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Studio.Utils; 
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Cad.Impl.CadCommand
{
    /// <summary>
    /// Класс для обработки и регистрациb новых CAD-комaнд 
    /// </summary>
    [Component(AutoActivate = true)]
    public sealed class CadCommandHandler
    {
        /// <summary>
        /// Проверяльщики поддержки команд
        /// </summary>
        private readonly IReadOnlyCollection<ICadCommandSupportChecker> _supportCheckers;

        /// <summary>
        /// Ctor
        /// </summary>
        public CadCommandHandler(IReadOnlyCollection<ICadCommand> commands, IReadOnlyCollection<ICadCommandSupportChecker> supportCheckers,
                                 ICadCommandRegister cadCommandRegister)
        {
            Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));
            Guard.ThrowIf.Argument.IsNull(supportCheckers, nameof(supportCheckers));
            Guard.ThrowIf.Argument.IsNull(cadCommandRegister, nameof(cadCommandRegister));

            // The checkers are stored before registration, so callbacks created next can read them
            // whenever they fire.
            _supportCheckers = supportCheckers;
            RegisterCommands(commands, cadCommandRegister);
        }

        /// <summary>
        /// Метод регистрации CAD-команд
        /// </summary>
        /// <param name="commands">Набор команд на регистрацию</param>
        /// <param name="cadCommandRegister">Регистратор CAD-команд</param>
        private void RegisterCommands(IEnumerable<ICadCommand> commands, ICadCommandRegister cadCommandRegister)
        {
            foreach (var command in commands)
            {
                // In C# each foreach iteration captures its own command, so each registration runs
                // only its own command.
                var cadCommandRegistration = new CadCommandRegistration(command.Group, command.Name, command.Type, () => Execute(command));
                cadCommandRegister.Register(cadCommandRegistration);
            }
        }

        /// <summary>
        /// Метод выполнения команды
        /// </summary>
        /// <param name="command">САD-команда для выполнения</param>
        private void Execute(ICadCommand command)
        {
            try
            {
                foreach (var supportChecker in _supportCheckers)
                {
                    // The first rejecting checker stops the loop; later checkers are not asked.
                    if (!supportChecker.Support(command.Name))
                    {
                        supportChecker.Notify();
                        return;
                    }
                }

                command.Invoke();
            }
            catch (Exception ex)
            {
                // The exception is only logged, so no failure reaches whoever invoked the
                // registered callback.
                ExceptionLogger.Log(ex);
            }
        }
    }
}
