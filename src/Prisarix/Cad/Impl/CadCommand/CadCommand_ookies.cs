using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using System;

namespace Prisarix.Cad.Impl.CadCommand
{
    /// <summary>
    /// CadCommand cookies which helps to make command safely
    /// </summary>
    public struct CadCommandСookies : IDisposable
    {
        /// <summary>
        /// Проверяльщик состояния команд(запущена ли команда сейчас или нет)
        /// </summary>
        private readonly ICadCommandChecker _cadCommandChecker;

        /// <summary>
        /// Сервис работы с csd-проектом
        /// </summary>
        private readonly IEngProjectService _engProjectService;

        /// <summary>
        /// Метод прерывания CAD-команда
        /// </summary>
        private readonly CommandStart _commandStart;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="cadCommandChecker">Проверяльщик состояния команд(запущена ли команда сейчас или нет)</param>
        /// <param name="engProjectService">Сервис работы с csd-проектом</param>
        /// <param name="commandName">Имя команды</param>
        public CadCommandСookies(ICadCommandChecker cadCommandChecker, IEngProjectService engProjectService, string commandName)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommandChecker, nameof(cadCommandChecker));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));

            _cadCommandChecker = cadCommandChecker;
            _engProjectService = engProjectService;

            // The command is marked as started before the documents are locked. Dispose undoes
            // these steps in reverse order.
            _cadCommandChecker.StartCommand();
            _commandStart = new CommandStart(commandName);

            LockProjectDocs();
        }

        /// <summary>
        /// Освобождение ресурсов IDisposable-cookie
        /// </summary>
        public void Dispose()
        {
            // The documents are unlocked on every dispose, even when no project was open and
            // LockProjectDocs locked nothing.
            _engProjectService.UnlockProjectDocs();
            _commandStart.EndCommand();
            _cadCommandChecker.EndCommand();
        }

        /// <summary>
        /// Documents are locked only when a project is open.
        /// </summary>
        private void LockProjectDocs()
        {
            if (_engProjectService.IsProjectOpened())
            {
                _engProjectService.LockProjectDocs();
            }
        }
    }
}
