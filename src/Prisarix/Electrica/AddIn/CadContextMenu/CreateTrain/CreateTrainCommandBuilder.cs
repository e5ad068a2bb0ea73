/*
 * Builds the context-menu entries for creating a line. Support allows only a selection of exactly
 * one object that implements ITrainSupport. GetContextMenuCommands always lists the plain create
 * entry, which is backed by ICreateTrainCadCommand. It adds a second entry, backed by
 * ICreateTrainFromLastCadCommand, only when GetLastOut returns an object, and that object's name
 * is formatted into the entry's text. All three injected services are checked for null at
 * construction.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CreateTrain {
    /// <summary>
    /// Построитель команд создания линии
    /// </summary>
    [CommandBuilder]
    public sealed class CreateTrainCommandBuilder : ICommandBuilder {
        private readonly IElBuildTrainService _trainService;
        private readonly ICreateTrainCadCommand _cadCommand;
        private readonly ICreateTrainFromLastCadCommand _cadCommandFromLast;

        public CreateTrainCommandBuilder(IElBuildTrainService trainService, ICreateTrainCadCommand cadCommand, ICreateTrainFromLastCadCommand cadCommandFromLast) {
            Guard.ThrowIf.Argument.IsNull(trainService, nameof(trainService));
            Guard.ThrowIf.Argument.IsNull(cadCommandFromLast, nameof(cadCommandFromLast));
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            _trainService = trainService;
            _cadCommand = cadCommand;
            _cadCommandFromLast = cadCommandFromLast;
        }

        public string Name => "CreateTrainCommandBuilder";

        /// <summary>
        /// The objects argument is not read, so the entries depend only on the localized texts and
        /// on what GetLastOut returns at the time the menu is built.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects) {
            List<MenuCommand> commandList = new List<MenuCommand>();

            string commandDescription = LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.CreateTrWithLastPipes);
            string categoryName = LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.CategoryName);
            // This first entry is added for every call, whatever the service state.
            MenuCommand packetTraceWithLastPipesCommand = new MenuCommand(_cadCommand, commandDescription, categoryName);
            commandList.Add(packetTraceWithLastPipesCommand);


            // When GetLastOut returns null, only the single plain entry is returned.
            var item = _trainService.GetLastOut();
            if (item != null) {

                string commandDescription2 = LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.CreateTrWithLastPipesWithName);
                // The category is read with the same key as for the first entry, so both entries
                // fall under one category.
                string categoryName2 = LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.CategoryName);
                // Labeled objects show their Marking and all others their TitleName; for example,
                // a labeled object with Marking L1 puts L1 in place of the {0} placeholder of the
                // localized template.
                string name = item is ILabeledObject label ? label.Marking : item.TitleName;
                commandDescription2 = string.Format(commandDescription2, name);
                MenuCommand packetTraceWithLastPipesCommand2 = new MenuCommand(_cadCommandFromLast, commandDescription2, categoryName2);
                commandList.Add(packetTraceWithLastPipesCommand2);
            }
            return commandList;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects) {
            // A new checker is created on each call and holds no state between calls.
            CreateTrainCommandSupportChecker createTrainCommandSupportChecker = new CreateTrainCommandSupportChecker();
            return createTrainCommandSupportChecker.Support(objects);
        }
    }
}
