/*
 * Supplies the Show Control Master entry of the CAD context menu. Support asks a new
 * ShowControlMasterCommandSupportChecker each time, so the item appears only for one selected
 * control-port object. GetContextMenuCommands returns a single MenuCommand that runs the injected
 * IShowControlMasterCadCommand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using static Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.Electrica.AddIn.CadContextMenu.ShowControlMaster
{
    [CommandBuilder]
    public sealed class ShowControlMasterCommandBuilder : ICommandBuilder
    {
        [NotNull]
        private readonly IShowControlMasterCadCommand _cadCommand;

        public ShowControlMasterCommandBuilder(IShowControlMasterCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand);

            _cadCommand = cadCommand;
        }

        #region INameable members

        /// <summary>
        /// Constant identifier of the builder, separate from the localized menu text.
        /// </summary>
        public string Name
        {
            get { return "ShowControlMasterCommandBuilder"; }
        }

        #endregion

        #region Implementation of ICommandBuilder

        /// <summary>
        /// The selection argument is unused. The name comes from the ShowControlMaster key, and the
        /// description comes from the EntireGroupWillBeShownWithThisCommand text shared with the
        /// other menu builders.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            var name = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ShowControlMaster);
            var description = LocalizationManagerExtension.GetLocalizedString(EntireGroupWillBeShownWithThisCommand);
            var menuCommand = new MenuCommand(_cadCommand, name, description, Array.Empty<string>());
            return new List<MenuCommand>
                       {
                           menuCommand
                       };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new ShowControlMasterCommandSupportChecker();
            return checker.Support(objects);
        }

        #endregion
    }
}
