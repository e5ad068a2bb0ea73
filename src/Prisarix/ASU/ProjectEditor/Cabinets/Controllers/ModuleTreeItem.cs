/*
 * Presents a controller module as an expandable, deletable tree row under its host controller. The
 * constructor builds one signal drop target on the module row. When the host's cabinet has an
 * element, it also builds a device host on that element and the same target. Text, colour, images
 * and signals are read from the module on each access. Properties, deletion and the context menu
 * are handed to ModuleProperties, the cabinet-device service and the shared command menu.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.ASU.Core.ProjectModel;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>A controller module under its host controller: hosts the
/// devices mounted in it and takes dropped signals.</summary>
public sealed class ModuleTreeItem :
    ItemComposite, IArrangedRow, IDeviceHostRow, ISignalRow,
    ISignalTargetRow, IDeletableRow
{
    private readonly ProjectModule _module;
    private readonly ProjectController _host;
    private readonly AsuProjectModel _model;
    private readonly IEditorDialogs _dialogs;
    private readonly CommandMenu _menu;

    public ModuleTreeItem(
        ProjectModule module,
        ProjectController host,
        RowServices services)
    {
        Guard.ThrowIf.Argument.IsNull(module);
        Guard.ThrowIf.Argument.IsNull(host);
        Guard.ThrowIf.Argument.IsNull(services);
        _module = module;
        _host = host;
        _model = services.Model;
        _dialogs = services.Dialogs;
        _menu = services.Menu;
        // The target is built once, with a default DropAim, and the same instance is reused by
        // DeviceHost below.
        SignalTarget = new ControllerSignalTarget(
            services.Model.Wiring,
            module.Row,
            default(DropAim));
        // A host with no cabinet, or a cabinet without an element, leaves DeviceHost null, so the
        // row offers no drop target for devices.
        DbAsuSystemElement? element = host.Row.Cabinet?.Element;
        DeviceHost = element is null
            ? null
            : new DeviceHost(element, SignalTarget);
    }

    /// <summary>
    /// For a module titled T with load L, the text reads "T (L)".
    /// </summary>
    public override string Text =>
        ControllerDisplayExtensions.Title(_module.Row) +
        " (" + _module.Fill.Load() + ")";

    /// <summary>
    /// Dark red whenever the module reports NeedsAttention; otherwise the base colour is kept.
    /// </summary>
    public override CwColor TextColor =>
        _module.NeedsAttention ? CwColors.DarkRed : base.TextColor;

    /// <summary>
    /// A module without a catalog device shows no images.
    /// </summary>
    public override IEnumerable<Enum> Images =>
        _module.Row.CatalogDevice?.Images ??
        Array.Empty<Enum>();

    public TreeRowKey Key => _module.Row.Key();

    /// <summary>
    /// The host controller row's key, which places this row directly under it in the tree.
    /// </summary>
    public TreeRowKey? ParentKey => _host.Row.Key();

    public ArrangedKey? Arranged => ArrangedKey.Of(_module.Row);

    public ISignalTarget SignalTarget { get; }

    /// <summary>The drop target for the devices mounted inside; none
    /// when the host's cabinet has no element.</summary>
    public DeviceHost? DeviceHost { get; }

    public ImmutableArray<DeviceConnection> Signals => _module.Signals;

    public bool ExpandedByDefault => true;

    public bool CanDelete => true;

    /// <summary>
    /// The question names the module by the same title as Text, without the load.
    /// </summary>
    public string DeleteQuestion =>
            string.Format(
                AsuProjectEditorLocalizationDictionary.УдалитьМодуль
                    .GetLocalizedString(),
                ControllerDisplayExtensions.Title(_module.Row));

    /// <summary>
    /// A new properties object is built on each call, sharing this row's model, module, host and
    /// dialogs.
    /// </summary>
    public object CreateProperties() =>
        new ModuleProperties(_model, _module, _host, _dialogs);

    /// <summary>Deletes the module through the cabinet devices.</summary>
    public bool Delete() =>
        _model.CabinetDevices.DeleteDevice(_module.Row);

    public override List<ContextMenuCommandItem> GetMenuItems(
        bool isReadOnly) =>
            _menu.Of(this, isReadOnly);

    /// <inheritdoc/>
    ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

    /// <inheritdoc/>
    ImmutableArray<NodeDevice> ISignalRow.Devices => NodeDevices.Of(((ISignalRow)this).Signals);

    /// <inheritdoc/>
    DeviceConnection? ISignalRow.Signal => null;

    /// <inheritdoc/>
    bool IDeletableRow.DeletesContent => false;

    /// <inheritdoc/>
    bool IDeletableRow.CanDeleteWithOthers => false;
}
