/*
 * Collects the inputs the ASU project editor is built from, and provides three editor pieces: a
 * fault finder, a dialog set and a model update command. The fault finder runs a registered
 * function, looked up by check id, against one checked project that is fixed at construction. It
 * can also run an optional I/O table reconciliation. The dialog set builds every dialog service
 * from the same owner window function and data source. The command set offers one toolbar button
 * that refreshes marking, selection and cables in that order.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Arrangement;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.ASU.ProjectEditor.Composition;

/// <summary>
/// Viewers and GuideMemory default to null, so callers can leave them out.
/// </summary>
public sealed record AsuEditorSources(Core.ProjectModel.AsuProjectModel Model, EditorDialogSet Dialogs,
    IMenuCommandRunner MenuCommands, IAsuProjectDocuments Documents, IProjectCheckSettings CheckSettings,
    IProjectPlans Plans, IProjectCables Cables, Func<Graphic.UI.IGeometry3DViewerControl> Viewers = null,
    IEditorGuideMemory GuideMemory = null);

internal sealed class AsuFaultFinder : IFaultFinder
{
    private readonly CheckedProject _project;
    /// <summary>
    /// Keyed by check id; each value builds the faults for the project it is given.
    /// </summary>
    private readonly ConstantDictionary<string, Func<CheckedProject, ImmutableArray<ProjectFault>>> _finds;
    /// <summary>
    /// May be null; FindBySearches then returns an empty array.
    /// </summary>
    private readonly IoTableReconciliation _reconciliation;

    public AsuFaultFinder(CheckedProject project, ConstantDictionary<string, Func<CheckedProject, ImmutableArray<ProjectFault>>> finds,
        IoTableReconciliation reconciliation)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        // The dictionary is a struct, so it is checked for being initialized rather than for null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(finds.IsValid, nameof(finds));
        _project = project;
        _finds = finds;
        _reconciliation = reconciliation;
    }

    /// <summary>
    /// A check with no finder registered under its id finds nothing.
    /// </summary>
    public ImmutableArray<ProjectFault> Find(ProjectCheck check)
    {
        Guard.ThrowIf.Argument.IsNull(check);
        // The finder runs again on every call; results are not cached.
        return _finds.TryGetValue(check.Id, out var find) ? find(_project) : [];
    }

    public ImmutableArray<FaultRow> FindBySearches() => _reconciliation?.Find(_project) ?? [];
}

public sealed record EditorDialogSet(IEditorDialogs Common, INodeDialogs Nodes, ICabinetDialogs Cabinets,
    IArrangementDialogs Arrangement, ICableDialogs Cables, IReconciliationDialogs Reconciliation, ILocationDialogs Location,
    ISignalActionDialogs Signals)
{
    /// <summary>
    /// The owner is passed on as a function, not as a window, and all eight dialog services share
    /// it.
    /// </summary>
    public static EditorDialogSet For(Func<System.Windows.Window> owner, Data.IDataSource dataSource)
    {
        Guard.ThrowIf.Argument.IsNull(owner); Guard.ThrowIf.Argument.IsNull(dataSource);
        return new(new EditorDialogs(owner, dataSource), new NodeDialogs(owner, dataSource), new CabinetDialogs(owner, dataSource),
            new ArrangementDialogs(owner, dataSource), new CableDialogs(owner, dataSource), new ReconciliationDialogs(owner, dataSource),
            new LocationDialogs(owner, dataSource), new SignalActionDialogs(owner, dataSource));
    }
}

public sealed class ModelUpdateCommands : ICommandSet
{
    internal ModelUpdateCommands(Core.ProjectModel.AsuProjectModel model, IEditorSelection selection, IProjectCables cables)
    {
        Guard.ThrowIf.Argument.IsNull(model); Guard.ThrowIf.Argument.IsNull(selection); Guard.ThrowIf.Argument.IsNull(cables);
        UpdateModelCommand = new Platform.UI.Commands.RelayCommand(_ => UpdateModel(model, selection, cables));
        // The toolbar holds a single button bound to the same command object that
        // UpdateModelCommand exposes.
        Bar = [new CommandButton(new(AsuProjectEditorLocalizationDictionary.ОбновитьМодель, AsuProjectEditorLocalizationDictionary.ПерестроитьПозицииИПроложитьКабели, "UpdateModelIcon"), UpdateModelCommand)];
    }

    public ImmutableArray<object> Bar { get; }
    public System.Windows.Input.ICommand UpdateModelCommand { get; }
    /// <summary>
    /// No item gets context menu entries from this set.
    /// </summary>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<Studio.Tree.IItem> items) => [];

    private static void UpdateModel(Core.ProjectModel.AsuProjectModel model, IEditorSelection selection, IProjectCables cables)
    {
        // Marking is updated first so that the rebuilt selection and the cable recalculation see
        // the new marking.
        model.Marking.Update();
        // The selected keys are copied into an array before Rebuild runs, so the rebuild gets a
        // fixed list and does not enumerate rows it replaces.
        selection.Rebuild(selection.SelectedRows.Select(row => row.Key).ToImmutableArray());
        cables.Recalculate();
    }
}
