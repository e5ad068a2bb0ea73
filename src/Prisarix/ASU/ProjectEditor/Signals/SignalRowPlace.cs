using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Место строки сигнала в дереве — родительский ключ, цель отцепления, фабрика строк и меню сигнала.
/// </summary>
public sealed class SignalRowPlace
{
    public SignalRowPlace(
        TreeRowKey parentKey,
        ISignalTarget? disconnectTarget,
        SignalRowFactory rowFactory,
        CommandMenu menu)
    {
        // The parent key and disconnect target are not checked; a null target means the rows
        // cannot be disconnected.
        Guard.ThrowIf.Argument.IsNull(rowFactory);
        Guard.ThrowIf.Argument.IsNull(menu);
        ParentKey = parentKey;
        DisconnectTarget = disconnectTarget;
        RowFactory = rowFactory;
        Menu = menu;
    }

    /// Ключ родительской строки.
    public TreeRowKey ParentKey { get; }

    /// Где отцепить взятые строки; null — отцепления нет.
    public ISignalTarget? DisconnectTarget { get; }

    /// Фабрика строк сигнала (см. <see cref="SignalRowFactory"/>).
    public SignalRowFactory RowFactory { get; }

    /// Меню строки сигнала.
    public CommandMenu Menu { get; }

    /// То же место с другим ключом родителя.
    public SignalRowPlace Under(TreeRowKey parentKey)
    {
        // Target, factory and menu are shared, not copied; only the parent key differs, so sibling
        // groups reuse one menu and one factory.
        return new SignalRowPlace(parentKey, DisconnectTarget, RowFactory, Menu);
    }
}
