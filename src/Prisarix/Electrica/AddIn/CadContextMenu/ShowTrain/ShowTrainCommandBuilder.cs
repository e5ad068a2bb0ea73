/*
 * Supplies the Show Train entry of the CAD context menu. The injected IElBuildTrainService is kept
 * only to build a TrainCommandsSupportChecker on each Support call, so the item shows for a single
 * ITrainSupport object that has an outgoing cable. GetContextMenuCommands then returns one
 * MenuCommand that runs the injected IShowTrainCadCommand.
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

namespace Prisarix.Electrica.AddIn.CadContextMenu.ShowTrain
{
    [CommandBuilder]
    public sealed class ShowTrainCommandBuilder : ICommandBuilder
    {
        [NotNull]
        private readonly IElBuildTrainService _buildTrainService;
        [NotNull]
        private readonly IShowTrainCadCommand _cadCommand;

        /// <summary>
        /// Both dependencies are checked before either is stored, so a half-built builder is never
        /// produced.
        /// </summary>
        public ShowTrainCommandBuilder(IShowTrainCadCommand cadCommand, IElBuildTrainService buildTrainService)
        {
            Guard.ThrowIf.Argument.IsNull(buildTrainService);
            Guard.ThrowIf.Argument.IsNull(cadCommand);

            _cadCommand = cadCommand;
            _buildTrainService = buildTrainService;
        }

        #region INameable members

        public string Name
        {
            get { return "ShowTrainCommandBuilder"; }
        }

        #endregion

        #region Implementation of ICommandBuilder

        /// <summary>
        /// The selection argument is not used here. The description key is written with its class
        /// name, but it is the same EntireGroupWillBeShownWithThisCommand member that the static
        /// using exposes to the other builders.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            var name = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ShowTrain);
            var description = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary
                .EntireGroupWillBeShownWithThisCommand);
            var menuCommand =
                new MenuCommand(_cadCommand, name, description,
                    Array.Empty<string>());
            return new List<MenuCommand>
                       {
                           menuCommand
                       };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new TrainCommandsSupportChecker(_buildTrainService);
            return checker.Support(objects);
        }

        #endregion
    }
}
