/*
 * Supplies the break train item for the CAD context menu. Support asks a
 * TrainCommandsSupportChecker, given the train build service, whether the selected objects
 * qualify. GetContextMenuCommands then wraps the injected break command in one MenuCommand with
 * localized text.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.Electrica.AddIn.CadContextMenu.BreakTrain {
    /// <summary>
    /// Построитель контекстного меню "Разбить линию"
    /// </summary>
    [CommandBuilder]
    public sealed class BreakTrainCommandBuilder : ICommandBuilder {
        /// <summary>
        /// The same command instance backs every menu item this builder returns.
        /// </summary>
        private readonly IBreakTrainCadCommand _cadCommand;
        /// <summary>
        /// Used only to construct the support checker in Support.
        /// </summary>
        private readonly IElBuildTrainService _buildTrainService;

        public BreakTrainCommandBuilder(IBreakTrainCadCommand cadCommand, IElBuildTrainService buildTrainService) {
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _buildTrainService = buildTrainService;
            _cadCommand = cadCommand;
        }

        public string Name => "BreakTrainCommandBuilder";

        /// <summary>
        /// The objects argument is not read, so the result always holds exactly one item. The
        /// strings are looked up on every call and so follow the current localization.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects) {
            string categoryName = LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.CategoryName);
            string commandDescription = LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.BreakTrain);
            MenuCommand breakTrainCommand = new MenuCommand(_cadCommand, commandDescription, categoryName);
            return new List<MenuCommand>() { breakTrainCommand };
        }

        /// <summary>
        /// Whether the break item is shown is left to the train checker, which is given the build
        /// service.
        /// </summary>
        public bool Support(ReadOnlyCollection<IAcadObject> objects) {
            // A new checker is built per call, so nothing is cached between menu openings.
            TrainCommandsSupportChecker trainCommandSupportChecker = new TrainCommandsSupportChecker(_buildTrainService);

            return trainCommandSupportChecker.Support(objects);
        }
    }
}
