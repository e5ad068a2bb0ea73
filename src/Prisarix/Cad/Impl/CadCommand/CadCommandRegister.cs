using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.CadCommand
{
    /// <summary>
    /// Регистратор AcадCommand-ов
    /// </summary>
    [Component]
    public sealed class CadCommandRegister : ICadCommandRegister
    {
        /// <summary>
        /// Делегаты, чтобы не дать сборщику мусора забрать их раньше времени
        /// </summary>
        private static readonly List<CommandDelegate> Delegates = new();

        /// <summary>
        /// Сервис работы с cad-командами
        /// </summary>
        private readonly ICadCommandService _cadCommandService;

        /// <summary>
        /// Сервис работы с csd-проектом
        /// </summary>
        private readonly IEngProjectService _engProjectService;

        /// <summary>
        /// Проверяльщик состояния команд(запущена ли команда сейчас или нет)
        /// </summary>
        private readonly ICadCommandChecker _cadCommandChecker;

        /// <summary>
        /// Зарегистрированные команды
        /// </summary>
        public List<ICadCommandRegistration> Commands { get; } = new();

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="cadCommandService">Сервис работы с cad-командами</param>
        /// <param name="engProjectService">Сервис работы с csd-проектом</param>
        /// <param name="cadCommandChecker">Проверяльщик состояния команд(запущена ли команда сейчас или нет)</param>
        public CadCommandRegister(ICadCommandService cadCommandService, IEngProjectService engProjectService, ICadCommandChecker cadCommandChecker)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommandService, nameof(cadCommandService));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(cadCommandChecker, nameof(cadCommandChecker));

            _cadCommandService = cadCommandService;
            _engProjectService = engProjectService;
            _cadCommandChecker = cadCommandChecker;
        }

        /// <summary>
        /// Регистрация AcадCommand-а
        /// </summary>
        /// <param name="command">CAD-команда</param>
        public void Register(ICadCommandRegistration command)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));

            CommandDelegate commandDelegate = () => Execute(command);

            // The list is static and never cleared, so every registered delegate stays alive for
            // the whole process. The host keeps only the function pointer taken below, so without
            // this the delegate could be collected. Registering the same command twice adds a
            // second entry.
            Delegates.Add(commandDelegate);
            Commands.Add(command);

            // The pointer is taken only after the delegate is rooted in the list, so it cannot
            // point at a collected delegate.
            IntPtr commandPtr = Marshal.GetFunctionPointerForDelegate(commandDelegate);
            _cadCommandService.AddCommand(command.Group, command.Name, command.Type, commandPtr);
        }

        /// <summary>
        /// Выполнение зарегистрированной команды
        /// </summary>
        /// <param name="command">CAD-команда</param>
        private void Execute(ICadCommandRegistration command)
        {
            // If another command is already running, this call returns at once without running the
            // action, so commands never nest.
            if (_cadCommandChecker.CheckIsCommandStarted(true))
            {
                return;
            }

            // The using scope keeps the command marked as started, and project documents locked,
            // for the whole action. Dispose undoes both even when the action throws.
            using var commandСookies = new CadCommandСookies(_cadCommandChecker, _engProjectService, command.Name);

            command.Action();
        }
    }
}
