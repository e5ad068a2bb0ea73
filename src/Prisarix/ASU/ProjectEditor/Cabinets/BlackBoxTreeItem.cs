/*
 * Presents a BlackBox as a top-level project tree row with no parent key, expanded by default. It
 * exposes the box's signals for moving and its devices. Its title counts waiting entries. Signal
 * transfers go to a BlackBoxSignalTarget built over the model's wiring, and menu items come from
 * the shared command menu.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

public sealed class BlackBoxTreeItem : ItemComposite, ICabinetHostRow, IProjectRow, IKeyedRow<TreeRowKey>, ISignalRow, ISignalTargetRow, IControllerPlaceRow
{
	private readonly ImmutableArray<DbAsuNodeInstance> _nodes;
	private readonly DbAsuSystemElement? _part;
	private readonly Core.ProjectModel.AsuProjectModel _model;
	private readonly CommandMenu _menu;

	public BlackBoxTreeItem(
		BlackBox box,
		ImmutableArray<DbAsuNodeInstance> nodes,
		DbAsuSystemElement? part,
		RowServices services)
	{
		Guard.ThrowIf.Argument.IsNull(box, nameof(box));
		Guard.ThrowIf.Argument.IsNull(services, nameof(services));
		this.Box = box;
		_nodes = nodes;
		_part = part;
		_model = services.Model;
		_menu = services.Menu;
		// The target shares the model's wiring, so taking signals from this row disconnects them
		// in the project model.
		SignalTarget = new BlackBoxSignalTarget(services.Model.Wiring);
		this.ControllerPlace = new ControllerPlace(services.Model, null, BlackBoxName.Text, CabinetImages.BlackBox);
	}

	public BlackBox Box { get; }

	/// <summary>
	/// The title counts the Waiting entries. With 3 waiting entries, the localized format string
	/// receives 3. With none, the plain black-box name is shown.
	/// </summary>
	public override string Text => !Box.Waiting.IsEmpty
		? string.Format(AsuProjectEditorLocalizationDictionary.ЧерныйЯщикНеПодключено.GetLocalizedString(), Box.Waiting.Length)
		: BlackBoxName.Text;

	public override IEnumerable<Enum> Images => new List<Enum> { CabinetImages.BlackBox };

	public TreeRowKey Key => (TreeRowKey)Box.Key;

	public TreeRowKey? ParentKey => null;

	/// <summary>
	/// If no part was given, this falls back to the first root system, and it is null when there
	/// are no roots.
	/// </summary>
	public DbAsuSystemElement? ElementForCabinet =>
		_part ?? _model.Systems.Roots.FirstOrDefault();

	public ISignalTarget SignalTarget { get; }

	public ImmutableArray<DeviceConnection> Signals => Box.Signals;

	/// <summary>
	/// A move always takes every signal of the box, not a subset.
	/// </summary>
	public ImmutableArray<DeviceConnection> SignalsToMove => Signals;

	public ControllerPlace ControllerPlace { get; }

	/// <summary>
	/// Devices derived from the box's signals come first, followed by the devices of _nodes that
	/// have no connections.
	/// </summary>
	public ImmutableArray<NodeDevice> Devices =>
		NodeDevices.Of(Box.Signals).AddRange(NodeDevices.WithoutConnections(_nodes));

	public bool ExpandedByDefault => true;

	public object CreateProperties() => new BlackBoxProperties(Box);

	public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
	{
		return _menu.Of(this, isReadOnly);
	}

	/// <inheritdoc/>
	DeviceConnection? ISignalRow.Signal => null;
}
