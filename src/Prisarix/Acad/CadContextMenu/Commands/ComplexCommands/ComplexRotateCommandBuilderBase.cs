/*
 * Shared menu builder for the complex-rotation commands; each subclass supplies its command, a
 * localized label and a name. The builder always offers exactly one menu entry with a generic help
 * text. Support admits that entry only for a selection of exactly one complex.
 */
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

public abstract class ComplexRotateCommandBuilderBase : ICommandBuilder
{
    #region Fields

    private readonly IComplexRotateCadCommandBase _cadCommand;
    private readonly string                       _label;

    #endregion

    protected ComplexRotateCommandBuilderBase(
        IComplexRotateCadCommandBase cadCommand,
        string                       label)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(label);
        Guard.ThrowIf.Argument.IsNull(cadCommand);

        _cadCommand = cadCommand;
        _label = label;
    }

    #region Implementation of INameable

    public abstract string Name { get; }

    #endregion

    #region Implementation of IContextMenuCommandBuilder

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        // The help text is the same platform dictionary entry that the manufacturer-site and
        // move-to-wall builders use.
        var help = PlatformLocalizationDictionary.Применить_Команду.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, _label, help);
        return new List<MenuCommand> { command };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // A null collection throws here, before Count is read.
        Guard.ThrowIf.Argument.IsNull(objects);

        // Exactly one object, and it must be a complex, matching the command, which rotates only
        // the first.
        return objects.Count == 1 &&
               objects.First() is IAcadComplex;
    }

    #endregion
}
