/*
 * Offers one context menu entry, for showing the video observation panel, when every clicked
 * object is an IOpsSecurityCamera. Support decides whether the builder applies.
 * GetContextMenuCommands then wraps the injected command with a localized name and category.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Impl.TreeFloatingPpServices;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Platform;
using Prisarix.Extensions;

namespace Prisarix.OPS.Impl.CadContexMenu.OpsShowVideoObservation;

[CommandBuilder]
public sealed class OpsShowVideoObservationCommandBuilder : ICommandBuilder
{

    private readonly IOpsShowVideoObservationCadCommand _cadCommand;

    public OpsShowVideoObservationCommandBuilder(IOpsShowVideoObservationCadCommand cadCommand)
    {
        cadCommand.NotNull();

        _cadCommand = cadCommand;
    }
    public string Name => "OpsShowVideoObservationCommandBuilder";

    /// <summary>
    /// The objects argument is not read; the same single entry is returned for any input.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var name = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.ПоказатьПанельНаблюденияВидеокамерами);
        var category = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ПрочиеКоманды);
        return new List<MenuCommand> { new (_cadCommand, name, category) };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects) 
    {
        objects.NotNull();

        // The explicit empty check matters because All returns true for an empty collection, so
        // without it an empty click would still offer the entry.
        return objects.IsEmpty()
            ? false
            : objects.All(o => o is IOpsSecurityCamera);
    }

}
