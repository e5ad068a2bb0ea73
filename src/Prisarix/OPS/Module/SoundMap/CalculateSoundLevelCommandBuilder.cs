/*
 * Offers the context-menu entry for building sound-level maps. Support accepts a selection only
 * when every object is a floor, territory, room or zone. GetContextMenuCommands then returns a
 * single-item list holding one MenuCommand, which wraps the injected CAD command with a localized
 * caption and the localized context-menu template group. The selection passed to
 * GetContextMenuCommands is not inspected, so all filtering happens in Support.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Module.SoundMap
{
    [CommandBuilder]
    public sealed class CalculateSoundLevelCommandBuilder : ICommandBuilder
    {
        /// <summary>
        /// The same injected command instance is wrapped in every menu item this builder returns.
        /// </summary>
        private readonly IOpsCalculateSoundLevelCadCommand _cadCalculateSoundLevelCadCommand;

        public CalculateSoundLevelCommandBuilder(
            IOpsCalculateSoundLevelCadCommand calculateSoundLevelCadCommand)
        {
            // A null command is rejected here, so GetContextMenuCommands never wraps a null.
            Guard.ThrowIf.Argument.IsNull(calculateSoundLevelCadCommand);

            _cadCalculateSoundLevelCadCommand = calculateSoundLevelCadCommand;
        }

        #region ICommandBuilder members

        /// <summary>
        /// The builder name is its own type name.
        /// </summary>
        public string Name => nameof(CalculateSoundLevelCommandBuilder);

        /// <summary>
        /// The objects argument is ignored, so the result is always exactly one item, whatever the
        /// selection.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(
            ReadOnlyCollection<IAcadObject> objects)
        {
            string                 contextMenuTemplateGroup = PlatformLocalizationDictionary.ШаблоныКонтекстныхМеню.GetLocalizedString();
            string                 commandName              = OpsCoreLocalizationDictionary.ПостроитьКартуУровнейЗвука.GetLocalizedString();

            return
            [
                new MenuCommand(
                    _cadCalculateSoundLevelCadCommand,
                    commandName,
                    contextMenuTemplateGroup)
            ];
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);

            // The menu item is offered only when every selected object is a floor, territory, room
            // or zone; an empty selection also passes All.
            return objects.All(static c =>
                c is IBuildingModelFloorContour
                or IBimTerritoryAreaContour
                or IRoomContour
                or IBimZoneAreaContour);
        }

        #endregion
    }
}
