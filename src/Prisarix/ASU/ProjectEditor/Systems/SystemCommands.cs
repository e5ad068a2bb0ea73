using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using Guard;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>The command set of the system tree: which operations the context menu lists for a
/// row, and whether a subsystem may be dropped where it landed.</summary>
public sealed class SystemCommands : ICommandSet
    {
    /// <summary>
    /// The project model every command reads and edits; shared with the rest of the editor through
    /// the command services.
    /// </summary>
    private readonly AsuProjectModel _model;
    private readonly IEditorSelection _selection;
    /// <summary>
    /// Kept as fields, not only as commands, because the context menu builds its split entries from
    /// them for whatever rows were right-clicked, while the bar commands follow the selection.
    /// </summary>
    private readonly EditorCommand _splitTerritorially;
    private readonly EditorCommand _splitFunctionally;

    /// <summary>Builds the command set of the system tree.</summary>
    /// <param name="services">The services the project's commands share.</param>
    /// <exception cref="ArgumentNullException"><paramref name="services"/> is <see langword="null"/>.</exception>
    internal SystemCommands(CommandServices services)
        {
        ThrowIf.Argument.IsNull(services);

        _model = services.Model;
        _selection = services.Selection;
        // Offered only when exactly one row is selected and that row can hold a territorial block;
        // the same test guards the bar command through On.
        _splitTerritorially = new(new("_splitTerritorially", AsuProjectEditorLocalizationDictionary.РазбитьТерриториально, SystemImages.SplitTerritorially),
                                  CommandGroup.Add,
                                  rows => Holds(rows, SystemElementKind.TerritorialBlock),
                                  SplitTerritorially);
        _splitFunctionally = new(new("_splitFunctionally", AsuProjectEditorLocalizationDictionary.РазбитьФункционально, SystemImages.SplitFunctionally),
                                 CommandGroup.Add,
                                 rows => Holds(rows, SystemElementKind.FunctionalSubsystem),
                                 SplitFunctionally);
        // Creating a system needs no selection, so the command has no enabling test and is always
        // available.
        CreateSystemCommand = new RelayCommand(_ => CreateSystem(), null);
        SplitTerritoriallyCommand = _splitTerritorially.On(_selection);
        SplitFunctionallyCommand = _splitFunctionally.On(_selection);
        // The drop-down reuses the two bar commands, so its entries enable and disable with the
        // selection exactly as the commands do.
        Split = new(new(AsuProjectEditorLocalizationDictionary.Разбить, AsuProjectEditorLocalizationDictionary.РазбитьТерриториальноИлиФункционально, "SplitIcon"),
                    [
                    new(new(AsuProjectEditorLocalizationDictionary.РазбитьТерриториально, null, SystemImages.SplitTerritorially), SplitTerritoriallyCommand),
                    new(new(AsuProjectEditorLocalizationDictionary.РазбитьФункционально, null, SystemImages.SplitFunctionally), SplitFunctionallyCommand),
                    ]);
        // The bar lists the create button before the split drop-down; a toolbar bound to Bar shows
        // them in this order.
        Bar = [new CommandButton(new(AsuProjectEditorLocalizationDictionary.СоздатьСистему, null, "CreateSystemIcon"), CreateSystemCommand), Split];
        }

    /// <summary>The commands the system tree's bar holds, in order.</summary>
    public ImmutableArray<object> Bar { get; }

    /// <summary>The drop-down that splits the selected system territorially or functionally.</summary>
    public CommandDropDown Split { get; }

    /// <summary>Creates a system.</summary>
    public ICommand CreateSystemCommand { get; }

    /// <summary>Splits the selected system territorially.</summary>
    public ICommand SplitTerritoriallyCommand { get; }

    /// <summary>Splits the selected system functionally.</summary>
    public ICommand SplitFunctionallyCommand { get; }

    /// <summary>What the context menu lists for the selected rows — the split entries, and the
    /// move and copy targets.</summary>
    /// <param name="rows">The selected rows, never <see langword="null"/>.</param>
    /// <returns>The entries, grouped for separators, never <see langword="null"/>.</returns>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows)
        {
        // Split entries come first, then move, then copy; each group goes through the builder so
        // the menu keeps that order.
        ImmutableArray<MenuEntry>.Builder entries =
            EditorCommand.EntriesFor(rows, _splitTerritorially, _splitFunctionally).ToBuilder();

        // An empty target list means the rows cannot be moved anywhere, including when any
        // selected row is not a subsystem, so the entry is left out rather than shown empty.
        ImmutableArray<BranchTarget> moveTargets = MoveTargetsOf(rows);

        if (!moveTargets.IsEmpty)
            entries.Add(BranchEntry("_moveToElement", AsuProjectEditorLocalizationDictionary.ПереместитьВ, moveTargets,
                                    target => MoveInto(rows, target)));

        // Copy targets are computed apart from move targets because a branch may be copyable to
        // places it cannot be moved to, or the reverse.
        ImmutableArray<BranchTarget> copyTargets = CopyTargetsOf(rows);

        if (!copyTargets.IsEmpty)
            entries.Add(BranchEntry("_copyToElement", AsuProjectEditorLocalizationDictionary.КопироватьВ, copyTargets,
                                    target => CopyInto(rows, target)));

        return entries.ToImmutable();
        }

    /// <summary>Creates a system at the root and selects it.</summary>
    public void CreateSystem()
        {
        // A null parent puts the system at the root of the tree.
        DbAsuSystemElement created = _model.Systems.AddElement(SystemElementKind.System, null);
        // ShowInProject, unlike Show in SplitSelected, is used for a root element that may not yet
        // be visible in the tree.
        _selection.ShowInProject(created.Key());
        }

    /// <summary>Splits the selected system territorially.</summary>
    public void SplitTerritorially()
        => SplitSelected(SystemElementKind.TerritorialBlock);

    /// <summary>Splits the selected system functionally.</summary>
    public void SplitFunctionally()
        => SplitSelected(SystemElementKind.FunctionalSubsystem);

    /// <summary>Where the selected rows may be moved.</summary>
    /// <param name="rows">The selected rows, never <see langword="null"/>.</param>
    /// <returns>The targets, never <see langword="null"/>.</returns>
    public ImmutableArray<BranchTarget> MoveTargetsOf(ImmutableArray<IItem> rows)
        => TargetsOf(_model.Branches.PlacesToMove(BranchesOf(rows)));

    /// <summary>Moves the selected rows' branches into the chosen block.</summary>
    /// <param name="rows">The dragged rows, never <see langword="null"/>.</param>
    /// <param name="target">The block, never <see langword="null"/>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="target"/> is
    /// <see langword="null"/>.</exception>
    public void MoveInto(ImmutableArray<IItem> rows, BranchTarget target)
        {
        // Checked here so a null target fails before the branches are read.
        ThrowIf.Argument.IsNull(target);

        MoveInto(rows, target.Element);
        }

    /// <summary>Where the selected rows may be copied.</summary>
    /// <param name="rows">The selected rows, never <see langword="null"/>.</param>
    /// <returns>The targets, never <see langword="null"/>.</returns>
    public ImmutableArray<BranchTarget> CopyTargetsOf(ImmutableArray<IItem> rows)
        => TargetsOf(_model.Branches.PlacesToCopy(BranchesOf(rows)));

    /// <summary>Copies the selected rows' branches into the chosen block and selects the copy.</summary>
    /// <param name="rows">The selected rows, never <see langword="null"/>.</param>
    /// <param name="target">The block, never <see langword="null"/>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="target"/> is
    /// <see langword="null"/>.</exception>
    public void CopyInto(ImmutableArray<IItem> rows, BranchTarget target)
        {
        ThrowIf.Argument.IsNull(target);

        ImmutableArray<Branch> branches = BranchesOf(rows);
        // Starts empty so copies has a value even if the attempt fails before Copy returns.
        ImmutableArray<Branch> copies = [];

        // Attempt wraps the copy; only when it succeeds and at least one copy was made is the
        // first copy revealed, so copies[0] is never read on an empty array.
        if (_model.Attempt(() =>
                    {
                    copies = _model.Branches.Copy(branches, target.Element);
                    return !copies.IsEmpty;
                    }))
            _selection.Reveal(copies[0].Key);
        }

    /// <summary>Whether the dragged subsystems may be dropped on the row.</summary>
    internal bool CanDropOn(ImmutableArray<IItem> rows, IItem target)
        {
        // Only element rows that expose a container can receive a drop; any other row refuses it.
        if (target is not IElementRow { Container: { } container })
            return false;

        return _model.Branches.CanMove(BranchesOf(rows), container);
        }

    /// <summary>The drop handler of the system tree: a block receives the dragged subsystems.</summary>
    internal bool DropOn(ImmutableArray<IItem> rows, IItem target)
        {
        if (target is not IElementRow { Container: { } container })
            return false;

        // The test is repeated at drop time because the tree may call DropOn without first asking
        // CanDropOn.
        if (!_model.Branches.CanMove(BranchesOf(rows), container))
            return false;

        MoveInto(rows, container);

        return true;
        }

    /// <summary>
    /// A split applies to one row only; an empty or multiple selection disables it.
    /// </summary>
    private static bool Holds(ImmutableArray<IItem> rows, SystemElementKind kind)
        => rows is [IProjectRow row] && row.CanHold(kind);

    /// <summary>Splits the selected block, and selects the part just made.</summary>
    /// <param name="kind">The part's nature.</param>
    private void SplitSelected(SystemElementKind kind)
        {
        // Re-checks the selection because the method is public and may run when the command is not
        // enabled; nothing happens then.
        if (_selection.SelectedRow is not IElementRow row || !row.CanHold(kind))
            return;

        // The new part goes under the selected row's container, which for a system element row is
        // the element itself.
        DbAsuSystemElement added = _model.Systems.AddElement(kind, row.Container);

        _selection.Show(added.Key());
        }

    private void MoveInto(ImmutableArray<IItem> rows, DbAsuSystemElement target)
        {
        ImmutableArray<Branch> branches = BranchesOf(rows);

        // branches[0] is read only after Move succeeded, so an empty branch list that fails to
        // move never reaches it.
        if (_model.Attempt(() => _model.Branches.Move(branches, target)))
            _selection.Reveal(branches[0].Key);
        }

    /// <summary>
    /// Each target keeps the element and the title the menu shows for it.
    /// </summary>
    private ImmutableArray<BranchTarget> TargetsOf(ImmutableArray<DbAsuSystemElement> elements)
        => elements.Select(element => new BranchTarget(element, _model.Systems.TitleOf(element))).ToImmutableArray();

    /// <summary>The branches of the selected rows, or an empty array when one of them is not a
    /// subsystem.</summary>
    private static ImmutableArray<Branch> BranchesOf(ImmutableArray<IItem> rows)
        {
        // A row that is not a branch row, or a branch row with no branch, yields null here.
        ImmutableArray<Branch?> branches = rows.Select(row => (row as IBranchRow)?.Branch).ToImmutableArray();

        // One row without a branch empties the whole result, so a mixed selection offers no move,
        // copy or drop at all rather than acting on part of it.
        return !branches.Contains(null)
                   ? branches.OfType<Branch>().ToImmutableArray()
                   : [];
        }

    private static MenuEntry BranchEntry(
        string                      name,
        Enum                        text,
        ImmutableArray<BranchTarget> targets,
        Action<BranchTarget>        command)
        {
        // Every target shares one command name with a "Target" suffix; the target itself is
        // captured in each closure.
        ContextMenuCommandItem item = MenuItems.DropDown(name, text);

        // Titles are shown verbatim, not looked up as localization keys, since they are
        // user-entered codes and names.
        item.CommandItems.AddRange(targets.Select(target => MenuItems.Item(name + "Target",
                                                                           MenuItems.Verbatim(target.Title),
                                                                           target.Image,
                                                                           _ => command(target))));

        return new(CommandGroup.Move, item);
        }
    }
