using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// Property grid wrapper around node module's placement inside a device.
/// </summary>
public sealed class NodeModuleProperties : INodeCabinetProperties
{
	private readonly NodeModule _module;
	private readonly AsuProjectModel _model;
	private readonly NodeCabinet _cabinet;

	/// <summary>
	/// Initializes properties of <paramref name="module"/>.
	/// </summary>
	public NodeModuleProperties(NodeModule module, AsuProjectModel model, ICableDialogs dialogs)
	{
		// All three arguments are checked before any field is set, so a failed call leaves nothing
		// half built.
		Guard.ThrowIf.Argument.IsNull(module, nameof(module));
		Guard.ThrowIf.Argument.IsNull(model, nameof(model));
		Guard.ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));

		_module = module;
		_model = model;
		// The cabinet helper is built once here, so the Cabinet property and its choices read from
		// the same instance for the lifetime of this sheet.
		_cabinet = NodeCabinet.ForControllers(model, module.Node, dialogs);
	}

	/// <summary>
	/// Node complex name.
	/// </summary>
	[PropertyOrder(1)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.Комплекс, ReadOnly = true)]
	public string Node => _module.Node.InstanceName;

	/// <summary>
	/// Node cabinet; changing it moves the node.
	/// </summary>
	[PropertyOrder(2)]
	[Property(Text = AsuDbLocalizationDictionary.ControllerHeaderCabType, TypeConverter = typeof(NodeCabinetConverter))]
	public string Cabinet
	{
		// Reads the node's cabinet position; the module's own position is shown separately.
		get => _cabinet.Position;
		set
		{
			// A null choice from the grid is rejected before any move is attempted.
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));
			// Moving changes the cabinet of the whole node, not just this module, so every module
			// of the node follows.
			_cabinet.MoveTo(value);
		}
	}

	/// <summary>
	/// Cabinets to place the node in.
	/// </summary>
	public ImmutableArray<string> CabinetChoices => _cabinet.Choices;

	/// <summary>
	/// Position of the module.
	/// </summary>
	[PropertyOrder(3)]
	[Property(Text = PlatformLocalizationDictionary.Position, ReadOnly = true)]
	public string Position => _module.Unit.Position;

	/// <summary>
	/// The module's device.
	/// </summary>
	[PropertyOrder(4)]
	[Property(Text = AsuDbLocalizationDictionary.ControllerHeaderCatalogName, ReadOnly = true)]
	public string Module => _module.Device?.DbName ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString();

	/// <summary>
	/// Catalog table of the module's device.
	/// </summary>
	[PropertyOrder(5)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.ТаблицаПрибора, ReadOnly = true)]
	public string ModuleTable => _module.Device is { } device ? _model.TableTitleOf(device) : string.Empty;

	/// <summary>
	/// Port of the controller the module stands in, or the placeholder.
	/// </summary>
	[PropertyOrder(6)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.ПортКонтроллера, ReadOnly = true)]
	public string HostPort => _module.IsDetached
		? AsuDbLocalizationDictionary.NoHostPort.GetLocalizedString()
		: _module.HostPortLabel;

	/// <summary>
	/// Number of ports of the module.
	/// </summary>
	[PropertyOrder(7)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.Портов, ReadOnly = true)]
	public int Capacity => _module.Fill.Capacity;

	/// <summary>
	/// Number of signals connected to the module.
	/// </summary>
	[PropertyOrder(8)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.Сигналов, ReadOnly = true)]
	public int SignalCount => _module.Signals.Length;

	/// <summary>
	/// Ports nothing is connected to.
	/// </summary>
	[PropertyOrder(9)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.Свободно, ReadOnly = true)]
	public int Free => _module.Fill.Free;

	/// <summary>
	/// Summary of the module's fill by type.
	/// </summary>
	[PropertyOrder(10)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.ПоТипам, ReadOnly = true)]
	public string ByType => _module.Fill.Summary();

	/// <summary>
	/// Whether the module is calculated in specification.
	/// </summary>
	[PropertyOrder(99)]
	[Property(Text = PlatformLocalizationDictionary.IncludeInSpecification)]
	public bool InSpecification
	{
		// Inclusion is stored per node and unit pair, so two modules of one node can differ.
		get => _model.Nodes.InSpecification(_module.Node, _module.Unit);
		// Writes go through the model's node collection rather than the module, so the change is
		// recorded against the node and unit.
		set => _model.Nodes.SetInSpecification(_module.Node, _module.Unit, value);
	}
}
