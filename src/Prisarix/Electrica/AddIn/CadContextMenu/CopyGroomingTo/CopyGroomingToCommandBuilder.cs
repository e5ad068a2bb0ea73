/*
 * Supplies the "copy grooming to" entry of the CAD context menu. Support asks a
 * GroomingCommandsSupportChecker whether the selection qualifies. GetContextMenuCommands then
 * returns a single MenuCommand that wraps the injected ICopyGroomingToCadCommand. That entry
 * carries the localized MainObjectGroomingTo text and the platform category name. This builder and
 * its copy-from counterpart differ only in the command and the text key they use.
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

namespace Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingTo {
    /// <summary>
    /// Постоитель комманд контестного меню грумингов трассы
    /// </summary>
    [CommandBuilder]
    public sealed class CopyGroomingToCommandBuilder : ICommandBuilder {
        private readonly ICopyGroomingToCadCommand _cadCommand;

        public CopyGroomingToCommandBuilder(ICopyGroomingToCadCommand cadCommand) {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _cadCommand = cadCommand;
        }

        public string Name => "CopyGroomingToCommandBuilder";

        /// <summary>
        /// The objects argument is not read, so the entry is the same for every selection and any
        /// filtering happens in Support.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects) {
            string commandDescription = LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.MainObjectGroomingTo);
            string categoryName = LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.CategoryName);
            // The menu entry wraps the injected command instance, and a new list with this one
            // entry is returned on each call.
            var wireTraceSegmentCommand = new MenuCommand(_cadCommand, commandDescription, categoryName);

            return new List<MenuCommand>() { wireTraceSegmentCommand };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects) {
            // A new checker is made on each call, the same check the copy-from builder uses.
            GroomingCommandsSupportChecker supportChecker = new GroomingCommandsSupportChecker();
            return supportChecker.Support(objects);
        }
    }
}
