using Prisarix.ASU.ProjectEditor.Arrangement;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System.Collections.Immutable;
using System.ComponentModel;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// The tab for the cabinets and the wiring: the cabinet tree beside the tables,
/// or beside the cabinet arrangement when it is shown.
/// </summary>
public sealed class CabinetsTab : IEditorTab
{
    private readonly IEditorSelection _selection;
    private readonly IEditorPanel _tables;
    private readonly ArrangementPanel _arrangement;
    /// <summary>
    /// Starts empty so the commands and Roots can read a tree before the first Show call.
    /// </summary>
    private CabinetTree _shown = new(ImmutableArray<IItem>.Empty, ImmutableArray<ConnectTarget>.Empty, ImmutableArray<ControllerPlace>.Empty);

    /// <inheritdoc/>
    public GuideTip GuideTip { get; } = GuideTip.Of(AsuProjectEditorLocalizationDictionary.Шкафы, AsuProjectEditorLocalizationDictionary.ПодсказкаДереваШкафов);

    internal CabinetsTab(CabinetCommandServices services, IEditorPanel tables, ArrangementPanel arrangement)
    {
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        Guard.ThrowIf.Argument.IsNull(tables, nameof(tables));
        Guard.ThrowIf.Argument.IsNull(arrangement, nameof(arrangement));
        _selection = services.Commands.Selection;
        _tables = tables;
        _arrangement = arrangement;
        // The commands get a getter rather than the tree itself, so they always read whatever Show
        // last stored.
        CabinetCommands = new CabinetCommands(services, () => _shown);
        ConnectionCommands = new ConnectionCommands(services, () => _shown);
        CommandSets = ImmutableArray.Create<ICommandSet>(CabinetCommands, ConnectionCommands, arrangement.Commands);
        // Panel depends on the arrangement's Shown flag, so a change to that flag is raised again
        // as a change to Panel for the bindings.
        arrangement.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(ArrangementPanel.Shown))
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Panel)));
        };
    }

    /// <inheritdoc/>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc/>
    public string Title => Localization.AsuProjectEditorLocalizationDictionary.Шкафы.GetLocalizedString();

    /// <inheritdoc/>
    public ImmutableArray<IItem> Roots => _shown.Roots;

    /// <inheritdoc/>
    public string Placeholder => string.Empty;

    /// <summary>The commands of the cabinet editor.</summary>
    public CabinetCommands CabinetCommands { get; }

    /// <summary>The commands of the wiring.</summary>
    public ConnectionCommands ConnectionCommands { get; }

    /// <inheritdoc/>
    public ImmutableArray<ICommandSet> CommandSets { get; }

    /// <summary>The cabinet arrangement when shown, the tables when not.</summary>
    public IEditorPanel Panel => (Shown: _arrangement.Shown, _tables, _arrangement) switch
    {
        (Shown: false, _, _) => _tables,
        var (_, _, arrangement) => arrangement,
    };

    /// <inheritdoc/>
    public void Open() => GoToOtherEnd();

    /// <summary>Moves selection to the other end of the connection the selected row names; nothing when not a connection or it is untaken.</summary>
    public void GoToOtherEnd()
    {
        // Only link rows name a connection; any other selection leaves the selection as it is.
        if (_selection.SelectedRow is not Links.DeviceLinkTreeItem connection)
            return;
        // An untaken connection has no other end, so there is nothing to move to.
        if (connection.OtherEnd is not { } other)
            return;
        // The other end may not be in the tree at present; then the selection stays put.
        if (_selection.Find(other) is { } target)
            _selection.Select(target);
    }

    /// <summary>
    /// Replaces the whole tree without raising a change; command reads see it next time they are
    /// called.
    /// </summary>
    internal void Show(CabinetTree tree) => _shown = tree;
}

/// <summary>
/// The rows the cabinet editor shows now, read by its commands.
/// </summary>
internal readonly record struct CabinetTree(ImmutableArray<IItem> Roots, ImmutableArray<ConnectTarget> Targets, ImmutableArray<ControllerPlace> Places);
