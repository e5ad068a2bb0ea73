/*
 * Shows one node module as a row of the element tree. The text, colour, images and signals are
 * read from the module each time they are asked for, so the row follows the module's current
 * state. The model and the cable dialogs are kept only to build a new NodeModuleProperties on each
 * CreateProperties call. The explicit interface members offer no device to move, no mounted node,
 * no single signal and no signals to move, so the module's node is the only thing this row offers
 * for placement.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Platform;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// Element tree entry for a node module placed inside a device.
/// </summary>
public sealed class NodeModuleTreeItem : ItemComposite, IArrangedRow, IProjectRow, IKeyedRow<TreeRowKey>, ISignalRow, IControllerSourceRow
{
	/// <summary>
	/// Every property reads this module when it is accessed. Text, colour, signals and the arranged
	/// key all come from it.
	/// </summary>
	private readonly NodeModule _module;
	/// <summary>
	/// Comes from the caller and is returned unchanged as ParentKey, which puts the row under that
	/// element.
	/// </summary>
	private readonly TreeRowKey _parentKey;
	/// <summary>
	/// Handed, together with the dialogs, to each new properties object, which needs them to show
	/// and move the node's cabinet.
	/// </summary>
	private readonly AsuProjectModel _model;
	private readonly ICableDialogs _dialogs;
	/// <summary>
	/// Builds the context items both for this row alone and for a selection of several rows.
	/// </summary>
	private readonly CommandMenu _menu;

	/// <summary>
	/// Initializes entry of <paramref name="module"/> under the element with <paramref name="parentKey"/>.
	/// </summary>
	public NodeModuleTreeItem(NodeModule module, TreeRowKey parentKey, CabinetRowServices services)
	{
		// The parent key is not checked. The module and the services are used below, when the
		// fields are copied and by every property.
		Guard.ThrowIf.Argument.IsNull(module, nameof(module));
		Guard.ThrowIf.Argument.IsNull(services, nameof(services));

		// The services are unpacked once here, so later requests need only these fields.
		_module = module;
		_parentKey = parentKey;
		_model = services.Rows.Model;
		_dialogs = services.CableDialogs;
		_menu = services.Rows.Menu;
	}

	/// <inheritdoc />
	public override string Text => $"{_module.Title()} ({_module.Fill.Load()})";

	/// <inheritdoc />
	public override CwColor TextColor => _module.NeedsAttention ? CwColors.DarkRed : this.CabinetTextColor(base.TextColor);

	/// <inheritdoc />
	public override IEnumerable<Enum> Images => _module.Device?.Images.Append(CabinetImages.ReadOnly)
												?? [CabinetImages.ReadOnly];

	/// <inheritdoc />
	public TreeRowKey Key => CabinetRowKeys.Of(_module);

	/// <inheritdoc />
	public TreeRowKey? ParentKey => _parentKey;

	/// <inheritdoc />
	public ArrangedKey? Arranged => ArrangedKey.Of(_module.Node, _module.Unit);

	/// <inheritdoc />
	public ImmutableArray<DeviceConnection> Signals => _module.Signals;

	/// <inheritdoc />
	public DbAsuNodeInstance NodeToPlace => _module.Node;

	/// <summary>
	/// Creates the row's properties object.
	/// </summary>
	public object CreateProperties() => new NodeModuleProperties(_module, _model, _dialogs);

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
	DbAsuCabinetDevice? IControllerSourceRow.DeviceToMove => null;

	/// <inheritdoc/>
	DbAsuNodeInstance? IControllerSourceRow.MountedToPlace => null;

	/// <inheritdoc/>
	ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

	/// <inheritdoc/>
	ImmutableArray<NodeDevice> ISignalRow.Devices => NodeDevices.Of(((ISignalRow)this).Signals);

	/// <inheritdoc/>
	DeviceConnection? ISignalRow.Signal => null;
}
