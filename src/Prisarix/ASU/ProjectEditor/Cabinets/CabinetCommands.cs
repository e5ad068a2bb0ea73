using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Localization;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using static Prisarix.ASU.ProjectEditor.Shell.MenuItems;
using static Prisarix.ObjectLib.ASU.Db.Localization.AsuDbLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>The cabinet builders: a cabinet, its controller or power supply, and the devices and modules in one.</summary>
public sealed class CabinetCommands : ICommandSet
{
    private readonly Core.ProjectModel.AsuProjectModel _model;
    private readonly ICabinetDialogs _dialogs;
    private readonly IEditorSelection _selection;
    private readonly Func<CabinetTree> _shown;
    private readonly CableCommands _cables;

    private readonly EditorCommand _addCabinet;
    private readonly EditorCommand _addController;
    private readonly EditorCommand _addModule;
    private readonly EditorCommand _addPowerSupply;
    private readonly EditorCommand _addMountedDevices;

    /// <summary>Connects the cabinet builders to the model they change and to the shown cabinet.</summary>
    internal CabinetCommands(CabinetCommandServices services, Func<CabinetTree> shown)
    {
        ThrowIf.Argument.IsNull(services);
        ThrowIf.Argument.IsNull(shown);
        _model = services.Commands.Model;
        _dialogs = services.Dialogs;
        _selection = services.Commands.Selection;
        _shown = shown;
        _cables = services.Cables;

        _addCabinet = new(new("_addCabinet", AsuProjectEditorLocalizationDictionary.ДобавитьШкаф, CabinetImages.AddCabinet),
            CommandGroup.Add, rows => rows is [ICabinetHostRow { ElementForCabinet: not null }], AddCabinet);
        _addController = new(new("_addController", AsuProjectEditorLocalizationDictionary.ДобавитьКонтроллер, CabinetImages.AddController),
            CommandGroup.Add, HoldControllers, AddController);
        _addModule = new(new("_addModule", AddModule_Tooltip, CabinetImages.AddModule),
            CommandGroup.Add, rows => rows is [IModuleHostRow { ModulePlace: not null }], AddModule);
        _addPowerSupply = new(new("_addPowerSupply", AsuProjectEditorLocalizationDictionary.ДобавитьИсточникПитания, CabinetImages.AddPowerSupply),
            CommandGroup.Add, HoldControllers, AddPowerSupply);
        _addMountedDevices = new(new("_addMountedDevices", AsuProjectEditorLocalizationDictionary.ДобавитьПриборВШкаф, NodeImages.AddDevice),
            CommandGroup.Add, rows => HoldControllers(rows) || rows is [IDeviceHostRow { DeviceHost: not null }], AddMountedDevices);

        AddCabinetCommand = _addCabinet.On(_selection);
        AddControllerCommand = _addController.On(_selection);
        AddModuleCommand = _addModule.On(_selection);
        AddPowerSupplyCommand = _addPowerSupply.On(_selection);
        AddMountedDevicesCommand = _addMountedDevices.On(_selection);

        Add = new(new(AsuProjectEditorLocalizationDictionary.Добавить, AsuProjectEditorLocalizationDictionary.ДобавитьШкафИлиУстройствоШкафа, "AddCabinetIcon"),
            [new(new(AsuDbLocalizationDictionary.Шкаф, AsuProjectEditorLocalizationDictionary.ДобавитьШкафВЭлемент, CabinetImages.AddCabinet), AddCabinetCommand),
             new(new(PrincipalController, toolTip: null, CabinetImages.AddController), AddControllerCommand),
             new(new(PrincipalModule, toolTip: null, CabinetImages.AddModule), AddModuleCommand),
             new(new(AsuDbLocalizationDictionary.Прибор, AsuProjectEditorLocalizationDictionary.ДобавитьПриборВШкафИзБазы, NodeImages.AddDevice), AddMountedDevicesCommand),
             new(new(AsuDbLocalizationDictionary.БлокПитания, toolTip: null, CabinetImages.AddPowerSupply), AddPowerSupplyCommand)]);

        Bar = [Add];
    }

    /// <summary>What the cabinet view's toolbar holds.</summary>
    public ImmutableArray<object> Bar { get; }

    /// <summary>The Add group as the toolbar's drop-down.</summary>
    public CommandDropDown Add { get; }

    public ICommand AddCabinetCommand { get; }
    public ICommand AddControllerCommand { get; }
    public ICommand AddModuleCommand { get; }
    public ICommand AddPowerSupplyCommand { get; }
    public ICommand AddMountedDevicesCommand { get; }

    /// <summary>The builders the rows take, then moving the selection to another controller place.</summary>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<Studio.Tree.IItem> rows)
    {
        var entries = EditorCommand.EntriesFor(rows, [_addCabinet, _addController, _addModule, _addMountedDevices, _addPowerSupply]);
        var places = PlacesOf(rows);
        // The move flyout is only added when at least one other controller place would accept some
        // of the rows, so a selection nothing can move never shows an empty flyout.
        return places.IsEmpty ? entries : entries.Add(MoveEntry(rows, places));
    }

    /// <summary>Adds a cabinet to the stand-alone device the row stands for.</summary>
    public void AddCabinet()
    {
        // With no cabinet host or no element for a cabinet, the command does nothing.
        if (_selection.SelectedRow is ICabinetHostRow { ElementForCabinet: { } element })
        {
            _selection.Show(_model.Cabinets.Add(element).Key());
        }
    }

    /// <summary>Adds a controller into a cabinet the user picks from the catalog.</summary>
    public void AddController()
    {
        // Cancelling the catalog dialog returns null and ends the command without changes.
        if (_selection.SelectedRow is not ICabinetRow { Cabinet: { } cabinet } || _dialogs.PickController() is not { } controller)
        {
            return;
        }

        _selection.Show(_model.CabinetDevices.AddController(cabinet, controller).Key());
    }

    /// <summary>Adds a module the user picks to the selected row's module place.</summary>
    public void AddModule()
    {
        if (_selection.SelectedRow is not IModuleHostRow { ModulePlace: { } place }
            || _dialogs.PickModule(place.Tables, place.Fits, place.Prepare) is not { } module
            || place.Add(module) is not { } mounted)
        {
            return;
        }

        _selection.Show(mounted.Key());
    }

    /// <summary>Adds a reserve power supply standing beside the selected cabinet.</summary>
    public void AddPowerSupply()
    {
        if (_selection.SelectedRow is not ICabinetRow { Cabinet: { } cabinet } || _dialogs.PickPowerSupply() is not { } power)
        {
            return;
        }

        // Adding the power supply may return null, in which case the selection stays where it was.
        if (_model.CabinetDevices.AddStanding(cabinet, power) is { } standing)
        {
            _selection.Show(standing.Key());
        }
    }

    /// <summary>Adds devices mounted on the selected device or module, or on the selected cabinet.</summary>
    public void AddMountedDevices()
    {
        if (_selection.SelectedRow is IDeviceHostRow { DeviceHost: { } host })
        {
            AddMountedDevicesOnto(host);
        }
        else if (_selection.SelectedRow is ICabinetRow { Cabinet: { } cabinet })
        {
            AddMountedDevicesInto(cabinet);
        }
    }

    /// <summary>Mounts the chosen devices on the host and hands their connections to the host's target, warning about
    /// what it could not take.</summary>
    private void AddMountedDevicesOnto(DeviceHost host)
    {
        if (_dialogs.PickRecord(StandaloneDeviceKind.Tables) is not { } device)
        {
            return;
        }

        // A device with no connections would hand nothing to the host's target, so it is refused
        // with a warning before the count is asked.
        if (device.LacksConnections())
        {
            _dialogs.ShowWarning(string.Format(LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary._0_НетПодключенийПриборНеДобавлен), device.DbName));
            return;
        }

        if (_dialogs.AskInstanceCount(NodeCountQuestions.Devices) is not { } count)
        {
            return;
        }

        // The selected keys are captured before the devices are added, because the tree is rebuilt
        // afterwards and the old rows no longer exist to read them from.
        var rows = _selection.SelectedRows.Select(selected => selected.Key).ToImmutableArray();
        var instances = _model.Nodes.AddDevices(host.Element, device, count, AsuDeviceInstallation.Stock);
        var transfer = host.Target.Take(instances.SelectMany(added => NodeConnections.Connections(added)).ToImmutableArray());
        // The selection is rebuilt from the saved keys before any warning is shown, so the tree
        // already holds the new devices when the dialog opens.
        _selection.Rebuild(rows);

        // A null or empty warning means the target took every connection, and then no dialog is
        // shown.
        if (transfer.Warning(host.Target.Title) is { Length: > 0 } warning)
        {
            _dialogs.ShowWarning(warning);
        }
    }

    /// <summary>Mounts the chosen devices on the cabinet itself.</summary>
    private void AddMountedDevicesInto(DbAsuCabinet cabinet)
    {
        if (_dialogs.PickRecord(StandaloneDeviceKind.Tables) is not { } device
            || _dialogs.AskInstanceCount(NodeCountQuestions.Devices) is not { } count)
        {
            return;
        }

        // Only the first new instance is shown; with a count of several the rest are added but not
        // selected.
        var instance = _model.Nodes.AddMountedDevices(cabinet, device, count)[0];
        // The unit is cast to a template unit because the mounted-device row key is built from
        // one; the row shown is the instance's first place, index zero.
        _selection.Show(CabinetRowKeys.Of(new MountedDevice(instance, UnitIndex: 0, (DbAsuNodeTemplateUnit)instance.OwnUnit)));
    }

    /// <summary>The other controller places the rows could move to; the rows' own place is not among them.</summary>
    private ImmutableArray<ControllerPlace> PlacesOf(ImmutableArray<Studio.Tree.IItem> rows) =>
        [.. _shown().Places.Where(place => Moves(place, rows))];

    /// <summary>Puts the rows at the given place and keeps them selected.</summary>
    private void MoveTo(ImmutableArray<Studio.Tree.IItem> rows, ControllerPlace place)
    {
        var moved = rows.OfType<IProjectRow>().ToImmutableArray();
        // Nothing is rebuilt when no project rows are selected or the place declines the move, so
        // a refused move leaves the selection as it was.
        if (moved.IsEmpty || !place.Take(NodesOf(rows), DevicesOf(rows), MountedOf(rows)))
        {
            return;
        }

        // The moved rows' keys come first and the rows above the first moved row follow, which
        // keeps the selection and its surroundings open after the tree is rebuilt.
        _selection.Rebuild([.. moved.Select(row => row.Key), .. _selection.RowsAbove(moved[0])]);
    }

    /// <summary>Whether the dragged rows could move to the row under the pointer.</summary>
    internal static bool CanDropOn(ImmutableArray<Studio.Tree.IItem> rows, Studio.Tree.IItem target) =>
        target is IControllerPlaceRow { ControllerPlace: { } place } && Moves(place, rows);

    /// <summary>Puts the dragged rows at the row under the pointer.</summary>
    internal void DropOn(ImmutableArray<Studio.Tree.IItem> rows, Studio.Tree.IItem target)
    {
        if (target is IControllerPlaceRow { ControllerPlace: { } place })
        {
            MoveTo(rows, place);
        }
    }

    /// <summary>Whether the selection takes controllers, so the panel carries the same builders a cabinet does.</summary>
    private static bool HoldControllers(ImmutableArray<Studio.Tree.IItem> rows) =>
        rows is [IProjectRow row] && row.CanHoldControllers();

    /// <summary>The flyout that puts the rows at another controller place.</summary>
    private MenuEntry MoveEntry(ImmutableArray<Studio.Tree.IItem> rows, ImmutableArray<ControllerPlace> places)
    {
        var item = DropDown("_moveTo", MoveText(rows), CabinetImages.Cabinet);
        item.CommandItems.AddRange(places.Select(place => Item("_moveToPlace", Verbatim(place.Title), place.Image,
            _ => _cables.AskCablesOf(() => MoveTo(rows, place)))));
        return new(CommandGroup.Move, item);
    }

    /// <summary>The flyout's heading, from the nodes the rows take; a mixed selection moves on in general terms.</summary>
    private static object MoveText(ImmutableArray<Studio.Tree.IItem> rows)
    {
        // Nodes are deduplicated by id because several rows can stand for the same node, and the
        // heading should name it once.
        var nodes = NodesOf(rows).DistinctBy(node => node.DbId).Select(node => node.InstanceName!).ToImmutableArray();
        // Any cabinet device or mounted device in the selection, or no node at all, falls back to
        // the general heading, since node names alone would not describe the move.
        return nodes.IsEmpty || !DevicesOf(rows).IsEmpty || !MountedOf(rows).IsEmpty
            ? AsuProjectEditorLocalizationDictionary.ПереместитьВ
            : Verbatim(string.Format(LocalizationManagerExtension.GetLocalizedString(nodes.Length == 1 ? AsuProjectEditorLocalizationDictionary.ПереместитьУзел_0В : AsuProjectEditorLocalizationDictionary.ПереместитьУзлы_0В), NameList.Of(nodes)));
    }

    /// <summary>The nodes the rows place.</summary>
    private static ImmutableArray<DbAsuNodeInstance> NodesOf(ImmutableArray<Studio.Tree.IItem> rows) =>
        [.. rows.OfType<IControllerSourceRow>().Select(row => row.NodeToPlace).OfType<DbAsuNodeInstance>()];

    /// <summary>The cabinet devices the rows move.</summary>
    private static ImmutableArray<DbAsuCabinetDevice> DevicesOf(ImmutableArray<Studio.Tree.IItem> rows) =>
        [.. rows.OfType<IControllerSourceRow>().Select(row => row.DeviceToMove).OfType<DbAsuCabinetDevice>()];

    /// <summary>The mounted devices the rows place.</summary>
    private static ImmutableArray<DbAsuNodeInstance> MountedOf(ImmutableArray<Studio.Tree.IItem> rows) =>
        [.. rows.OfType<IControllerSourceRow>().Select(row => row.MountedToPlace).OfType<DbAsuNodeInstance>()];

    /// <summary>Whether some of the rows could change the place.</summary>
    private static bool Moves(ControllerPlace place, ImmutableArray<Studio.Tree.IItem> rows) =>
        NodesOf(rows).Any(place.Takes) || DevicesOf(rows).Any(place.Takes) || MountedOf(rows).Any(place.TakesMounted);
}
