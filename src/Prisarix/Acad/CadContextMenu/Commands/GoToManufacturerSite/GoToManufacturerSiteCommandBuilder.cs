/*
 * Builds the context-menu entry that opens a selected product's manufacturer page, binding the
 * injected command to a localized label and help text. The menu shows the entry only when Support
 * returns true. The command repeats the same checks itself when invoked, so the two must change
 * together.
 */
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.Acad.CadContextMenu.Commands.GoToManufacturerSite;

[CommandBuilder]
public sealed class GoToManufacturerSiteCommandBuilder : ICommandBuilder
{
    #region Fields

    private readonly IGoToManufacturerSiteCadCommand _cadCommand;

    #endregion

    public GoToManufacturerSiteCommandBuilder(
        IGoToManufacturerSiteCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);

        _cadCommand = cadCommand;
    }

    #region Implementation of INameable

    public string Name => nameof(GoToManufacturerSiteCommandBuilder);

    #endregion

    #region Implementation of IContextMenuCommandBuilder

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var label = PlatformLocalizationDictionary.Перейти_на_Сайт_Изготовителя.GetLocalizedString();
        var help = PlatformLocalizationDictionary.Применить_Команду.GetLocalizedString();

        var command = new MenuCommand(_cadCommand, label, help);
        return new List<MenuCommand> { command };
    }

    /// <summary>
    /// Must agree with the command's own checks: exactly one object whose database reference
    /// supplies a non-empty URL.
    /// </summary>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        var first = objects.FirstOrDefault();
        // A null first object and a reference that is not a URL provider both give null here,
        // which string.IsNullOrEmpty then treats as unsupported.
        var urlProvider = first?.RefToDb as IUrlProvider;

        // For example, two selected products that both have URLs give false because of the count
        // check alone.
        return objects.Count == 1 &&
               !string.IsNullOrEmpty(urlProvider?.Url);
    }

    #endregion
}
