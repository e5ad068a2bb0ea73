/*
 * Base for context-menu builders that offer one fixed command. GetContextMenuCommands returns a
 * single MenuCommand wrapping the injected command and label. Support delegates to
 * ComplexLockCommandsSupportChecker using the subclass's grip mode.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

public abstract class ComplexCommandBuilderBase : ICommandBuilder
{
    #region Fields

    private readonly IComplexCadCommandBase _cadCommand;
    private readonly string _label;

    #endregion

    protected ComplexCommandBuilderBase(
        IComplexCadCommandBase cadCommand,
        string label)
    {
        // The label must be non-empty because it is passed to every MenuCommand this builder
        // creates.
        Guard.ThrowIf.Argument.IsNullOrEmpty(label);
        Guard.ThrowIf.Argument.IsNull(cadCommand);

        _cadCommand = cadCommand;
        _label = label;
    }

    #region Implementation of INameable

    protected abstract bool IsSingleGripMode { get; }

    public abstract string Name { get; }

    #endregion

    #region Implementation of IContextMenuCommandBuilder

    /// <summary>
    /// The objects argument is not consulted, so the same one-item list comes back for any
    /// selection. Filtering is left to Support.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var command = new MenuCommand(_cadCommand, _label, null);
        return new List<MenuCommand> { command };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        var checker = new ComplexLockCommandsSupportChecker();
        return checker.Support(objects, IsSingleGripMode);
    }

    #endregion
}
