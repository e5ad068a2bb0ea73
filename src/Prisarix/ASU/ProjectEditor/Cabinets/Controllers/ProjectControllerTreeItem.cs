/*
 * Shows a device placed in a cabinet as a row of the element tree, and the constructor decides
 * which optional roles the row takes on. The signal target exists only when the device's kind
 * takes signals. The device host also needs a system element on the cabinet, while the module
 * place and the link end are taken for every device. Text, colour and images are read from the
 * controller each time they are asked for. Deletion goes to the model's cabinet devices, the
 * delete question names any modules the device carries, and a new properties object is created on
 * each request.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// Element tree entry for a device placed in a cabinet, of any kind.
/// </summary>
public sealed class ProjectControllerTreeItem : ItemComposite, IArrangedRow, IProjectRow, IKeyedRow<TreeRowKey>, IModuleHostRow, IDeviceHostRow, ISignalRow, ISignalTargetRow, ILinkEndRow, IControllerSourceRow, IDeletableRow
{
	/// <summary>
	/// Its Row is the stored cabinet device that is moved, deleted and given to the properties
	/// object.
	/// </summary>
	private readonly ProjectController _controller;
	/// <summary>
	/// Returned unchanged as ParentKey, which puts the row under that element.
	/// </summary>
	private readonly TreeRowKey _parentKey;
	/// <summary>
	/// The model, dialogs and menu are copied out of the services, so later property, delete and
	/// menu requests need only these fields.
	/// </summary>
	private readonly AsuProjectModel _model;
	private readonly IEditorDialogs _dialogs;
	private readonly CommandMenu _menu;

	/// <summary>
	/// Initializes entry of <paramref name="controller"/> under the element with <paramref name="parentKey"/>.
	/// </summary>
	public ProjectControllerTreeItem(ProjectController controller, TreeRowKey parentKey, RowServices services, SlotLinks links)
	{
		// The parent key is not checked. The controller, services and links are all used below to
		// build the roles.
		Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
		Guard.ThrowIf.Argument.IsNull(services, nameof(services));
		Guard.ThrowIf.Argument.IsNull(links, nameof(links));

		_controller = controller;
		_parentKey = parentKey;
		_model = services.Model;
		_dialogs = services.Dialogs;
		_menu = services.Menu;
		// SignalTarget must be set before DeviceHost, because the host is built from it. A device
		// whose kind takes no signals gets neither. For example, a device that takes signals in a
		// cabinet with no element still gets a target, but its DeviceHost stays null.
		SignalTarget = TakesSignals ? new ControllerSignalTarget(services.Model.Wiring, controller.Row) : null;
		DeviceHost = SignalTarget is { } target && controller.Row.Cabinet?.Element is { } element
			? new DeviceHost(element, target)
			: null;
		// Asked for every device, whatever its kind. Whatever PlaceOn returns, null included,
		// becomes ModulePlace.
		ModulePlace = services.Model.CabinetDevices.PlaceOn(controller.Row);
		// Of the slot links, only the device end is used.
		LinkEnd = links.Device;
	}

	/// <inheritdoc />
	public override string Text => TakesSignals ? $"{_controller.Row.Title()} ({_controller.Load()})" : _controller.Row.Title();

	/// <inheritdoc />
	public override CwColor TextColor => _controller.Fill.IsOverloaded ? CwColors.DarkRed : base.TextColor;

	/// <inheritdoc />
	public override IEnumerable<Enum> Images => _controller.Row.CatalogDevice is { } device ? device.Images : [];

	/// <inheritdoc />
	public TreeRowKey Key => (TreeRowKey)_controller.Row.Key();

	/// <inheritdoc />
	public TreeRowKey? ParentKey => _parentKey;

	/// <inheritdoc />
	public ArrangedKey? Arranged => ArrangedKey.Of(_controller.Row);

	/// <inheritdoc />
	public IModulePlace? ModulePlace { get; }

	/// <inheritdoc />
	public DeviceHost? DeviceHost { get; }

	/// <inheritdoc />
	public ISignalTarget? SignalTarget { get; }

	/// <inheritdoc />
	public LinkEnd? LinkEnd { get; }

	/// <inheritdoc />
	public DbAsuCabinetDevice DeviceToMove => _controller.Row;

	/// <inheritdoc />
	public ImmutableArray<DeviceConnection> Signals => _controller.Signals;

	/// <summary>
	/// Evaluated on each access, so Text follows the current kind. A device that takes signals
	/// shows its load in brackets after its title, and other devices show the title alone. The
	/// constructor reads it only once, so SignalTarget and DeviceHost do not change if the kind
	/// changes later.
	/// </summary>
	bool TakesSignals => _controller.Row.Kind().TakesSignals;

	/// <inheritdoc />
	public bool ExpandedByDefault => true;

	/// <inheritdoc />
	public bool CanDelete => true;

	/// <inheritdoc />
	public string DeleteQuestion => _controller.Modules.IsEmpty
		? AsuProjectEditorLocalizationDictionary.УдалитьУстройство.GetLocalizedString().Format(_controller.Row.Title())
		: AsuProjectEditorLocalizationDictionary.УдалитьУстройствоСМодулями.GetLocalizedString().Format(
			_controller.Row.Title(), string.Join(", ", _controller.Modules.Select(module => module.Row.Title())));

	/// <summary>
	/// Creates the row's properties object.
	/// </summary>
	public object CreateProperties() => new ProjectControllerProperties(_model, _controller, _dialogs);

	/// <inheritdoc />
	public bool Delete() => _model.CabinetDevices.DeleteDevice(_controller.Row);

	/// <inheritdoc />
	public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

	/// <inheritdoc />
	public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
	{
		// The selection is copied into an immutable array, so later changes to the caller's list
		// cannot alter what the menu is built from.
		Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));
		return _menu.Of(ImmutableArray.ToImmutableArray(selectedObjects), isReadOnly);
	}

	/// <inheritdoc/>
	DbAsuNodeInstance? IControllerSourceRow.NodeToPlace => null;

	/// <inheritdoc/>
	DbAsuNodeInstance? IControllerSourceRow.MountedToPlace => null;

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
