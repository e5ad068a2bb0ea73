/*
 * Tracks whether a plan command is running and on which drawing it started. StartCommand and
 * EndCommand raise their events, then set or clear the flag and the stored drawing name.
 * CheckIsCommandStarted reports the flag and can print a localized warning naming that drawing to
 * the CAD console.
 */
using System;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.Acad.Module
{
    /// <summary>
    /// Содержит методы для установки и проверки состояния комманды. 
    /// </summary>
    [Component]
    public sealed class CadCommandChecker : ICadCommandChecker
    {
        /// <summary>
        /// Set only by StartCommand and cleared only by EndCommand.
        /// </summary>
        private bool _isCommandStarted;
        private string _paperName;

        private readonly IAcadHighlightManager _acadHighlightManager;
        private readonly ICwCadDocService _cwCadDocService;

        public CadCommandChecker(IAcadHighlightManager acadHighlightManager, ICwCadDocService cwCadDocService)
        {
            Guard.ThrowIf.Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));
            Guard.ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));

            _acadHighlightManager = acadHighlightManager;
            _cwCadDocService = cwCadDocService;
        }

        public event EventHandler? StartCommandEvent = null!;

        public event EventHandler? EndCommandEvent = null!;

        /// <summary>
        /// Старт выполнения комманды для плана.
        /// </summary>
        public void StartCommand()
        {
            // The event is raised before the flag is set, so handlers still see
            // CheckIsCommandStarted return false. EndCommand likewise raises its event while the
            // flag is still true.
            StartCommandEvent?.Invoke(null, EventArgs.Empty);

            _isCommandStarted = true;
            // Stores the current drawing name for the warning printed by CheckIsCommandStarted.
            _cwCadDocService.GetCurrentDwg(out _paperName);
        }

        /// <summary>
        /// Конец выполнения комманды для плана.
        /// </summary>
        public void EndCommand()
        {
            EndCommandEvent?.Invoke(null, EventArgs.Empty);

            _isCommandStarted = false;
            _paperName = string.Empty;
        }

        /// <summary>
        /// Проверка состояния комманды.
        /// </summary>
        /// <param name="showWarning">Показывать или нет окно с предупреждением.</param>
        /// <returns>True, если комманда находится в состоянии запуска.</returns>
        public bool CheckIsCommandStarted(bool showWarning)
        {
            // The flag is returned whether or not a warning is printed; showWarning only decides
            // whether the console message appears.
            if (showWarning && _isCommandStarted)
            {
                string warning = LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary.АктивнаКомандаНаДругомПлане___0__);
                _acadHighlightManager.AcadConsolePrint(string.Format(warning, _paperName));
            }
            return _isCommandStarted;
        }
    }
}
