/*
 * Supplies the context menu entry for IOpsSetSoundMapLegendCadCommand: Support decides from the
 * selection whether the entry appears, and GetContextMenuCommands returns the single command under
 * the localized menu path.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Module.SoundMap;

/// <summary>
/// Строитель контекстного меню устанавливающего интервалы шкалы и легенду карты уровней звука для графических элементов полигонального чертежа. 
/// </summary>
[CommandBuilder]
public sealed class SetSoundLevelLegendFromFloorCommandBuilder : ICommandBuilder
{
    private readonly IOpsSetSoundMapLegendCadCommand _soundMapLegendCadCommand;

    public SetSoundLevelLegendFromFloorCommandBuilder(IOpsSetSoundMapLegendCadCommand soundMapLegendCadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(soundMapLegendCadCommand, nameof(soundMapLegendCadCommand));

        _soundMapLegendCadCommand = soundMapLegendCadCommand;
    }


    public string Name => nameof(SetSoundLevelLegendFromFloorCommandBuilder);


    /// <summary>
    /// The selection is not read; the same single command is returned whatever was selected, with
    /// its menu location taken from PlatformLocalizationDictionary.xМеню.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string localizedString_xМеню = PlatformLocalizationDictionary.xМеню.GetLocalizedString();
        string soundLevelLegendMenu = OpsCoreLocalizationDictionary.УстановитьЛегендуУровнейЗвука.GetLocalizedString();

        var command = new MenuCommand(_soundMapLegendCadCommand, soundLevelLegendMenu, localizedString_xМеню);

        return new List<MenuCommand> {command};
    }


    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

        // All is true for an empty collection, so an empty selection is also supported, while one
        // object that is not a floor contour rejects the whole selection.
        return objects.All(x => x is IBuildingModelFloorContour);
    }
}
