/*
 * Supplies the Grooming entry of the CAD context menu. Support decides whether the item shows by
 * asking a new GroomingCommandsSupportChecker on each call. GetContextMenuCommands wraps the
 * injected IGroomingCadCommand in a single MenuCommand with a localized name and description.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using static Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.Electrica.AddIn.CadContextMenu.Grooming
{
    [CommandBuilder]
    public sealed class GroomingCommandBuilder : ICommandBuilder
    {
        [NotNull]
        private readonly IGroomingCadCommand _cadCommand;

        public GroomingCommandBuilder(IGroomingCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand);

            _cadCommand = cadCommand;
        }

        #region INameable members

        /// <summary>
        /// Fixed identifier of this builder, not localized.
        /// </summary>
        public string Name
        {
            get { return "GroomingCommandBuilder"; }
        }

        #endregion

        #region Implementation of ICommandBuilder

        /// <summary>
        /// The selection is not read here, and the same one-item list is built on every call. The
        /// description reuses the EntireGroupWillBeShownWithThisCommand text, imported through the
        /// static using of PlatformLocalizationDictionary.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            var name = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Grooming);
            var description = LocalizationManagerExtension.GetLocalizedString(EntireGroupWillBeShownWithThisCommand);
            var menuCommand = new MenuCommand(_cadCommand, name, description, Array.Empty<string>());
            return new List<MenuCommand>
                       {
                           menuCommand
                       };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new GroomingCommandsSupportChecker();
            return checker.Support(objects);
        }

        #endregion
    }
}
