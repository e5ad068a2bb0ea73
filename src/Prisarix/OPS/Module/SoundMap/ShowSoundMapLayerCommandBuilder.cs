/*
 * Offers one context menu command per sound frequency for the show-sound-map-layer command,
 * grouped under a localized submenu, for floor, territory, room and zone contours. Every command
 * calls the same IOpsShowSoundMapLayerCadCommand and differs only by the frequency text passed as
 * its argument.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Impl.SoundField;

namespace Prisarix.OPS.Module.SoundMap;

[CommandBuilder]
public sealed class ShowSoundMapLayerCommandBuilder : ICommandBuilder
{
    private readonly IOpsShowSoundMapLayerCadCommand _showSoundMapLayerCadCommand;

    public ShowSoundMapLayerCommandBuilder(IOpsShowSoundMapLayerCadCommand showSoundMapLayerCadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(showSoundMapLayerCadCommand, nameof(showSoundMapLayerCadCommand));

        _showSoundMapLayerCadCommand = showSoundMapLayerCadCommand;
    }


    public string Name => nameof(ShowSoundMapLayerCommandBuilder);


    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string localizedString_xМеню = PlatformLocalizationDictionary.xМеню.GetLocalizedString();
        string showSoundMapMenuSubg = OpsCoreLocalizationDictionary.ShowSoundMapLayerMenu.GetLocalizedString();
        string soundMapLayer0Hz = OpsCoreLocalizationDictionary.SoundMapLayer_0_Hz.GetLocalizedString();

        var result = new List<MenuCommand>();

        foreach (SoundFrequency frequency in SoundFrequencies.All)
        {
            // The enum's integer value is formatted with the invariant culture, so the text does
            // not change with the UI culture; a member with value 500 gives "500", used both in
            // the label through the SoundMapLayer_0_Hz format and as the command argument.
            string frequencyText = ((int) frequency).ToString(CultureInfo.InvariantCulture);

            // The menu path joins the localized xМеню text and the submenu name with "/", so all
            // frequency commands land in one submenu.
            result.Add(new MenuCommand(
                _showSoundMapLayerCadCommand,
                string.Format(soundMapLayer0Hz, frequencyText),
                localizedString_xМеню + "/" + showSoundMapMenuSubg,
                new[] {frequencyText}));
        }

        return result;
    }


    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

        // An empty selection passes because All is true for no elements; any other object type
        // rejects the whole selection.
        return objects.All(c => c is IBuildingModelFloorContour or IBimTerritoryAreaContour or IRoomContour or IBimZoneAreaContour);
    }
}
