/*
 * Supplies the "copy grooming from" entry of the CAD context menu. Support asks a
 * GroomingCommandsSupportChecker whether the selection qualifies. GetContextMenuCommands then
 * returns a single MenuCommand that wraps the injected ICopyGroomingFromCadCommand. That entry
 * carries the localized MainObjectGroomingFrom text and the platform category name. The builder
 * keeps no state besides the command it was given.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Common.Guard;
using Prisarix.Electrica.AddIn.CadContextMenu.Grooming;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingFrom {
    /// <summary>
    /// Построитель команд контекстного меню копирования трассы с трасс
    /// </summary>
    [CommandBuilder]
    public sealed class CopyGroomingFromCommandBuilder : ICommandBuilder {
        private readonly ICopyGroomingFromCadCommand _cadCommand;

        public CopyGroomingFromCommandBuilder(ICopyGroomingFromCadCommand cadCommand) {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _cadCommand = cadCommand;
        }

        public string Name => "CopyGroomingFromCommandBuilder";

        /// <summary>
        /// The objects argument is not read, so the entry is the same for every selection and any
        /// filtering happens in Support.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects) {
            string commandDescription = LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.MainObjectGroomingFrom);
            string categoryName = LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.CategoryName);
            // The menu entry wraps the injected command instance, so choosing it runs that
            // command's Invoke, which reads the selection again by itself.
            var wireTraceSegmentCommand = new MenuCommand(_cadCommand, commandDescription, categoryName);

            return new List<MenuCommand>() { wireTraceSegmentCommand };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects) {
            // A new checker is made on each call, and the copy-to builder uses the same check, so
            // both builders accept the same selections.
            GroomingCommandsSupportChecker supportChecker = new GroomingCommandsSupportChecker();
            return supportChecker.Support(objects);
        }
    }
}
