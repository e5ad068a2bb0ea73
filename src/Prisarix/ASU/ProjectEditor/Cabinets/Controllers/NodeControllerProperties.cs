/*
 * Backs the property grid for a controller that a node keeps in a cabinet. Most properties are
 * read-only views of the NodeController: its node, unit position, device and capacity figures. The
 * cabinet is the only editable location. It goes through a NodeCabinet built for controllers of
 * the controller's node, which supplies the current position, the choice list and the move.
 * Specification inclusion is read and written through the model's node service, keyed by node and
 * unit.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>Properties of a controller a node keeps in a cabinet: the
/// cabinet, the position and the device. The cabinet choice goes
/// through the node cabinet.</summary>
public sealed class NodeControllerProperties :
    INodeCabinetProperties
{
    private readonly NodeController _controller;
    private readonly AsuProjectModel _model;
    private readonly NodeCabinet _cabinet;

    public NodeControllerProperties(
        NodeController controller,
        AsuProjectModel model,
        ICableDialogs dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(controller);
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(dialogs);
        _controller = controller;
        _model = model;
        // One NodeCabinet is made per properties object, so the Cabinet getter, CabinetChoices and
        // the setter all work on the same instance.
        _cabinet = NodeCabinet.ForControllers(
            model,
            controller.Node,
            dialogs);
    }

    [PropertyOrder(1)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Комплекс, ReadOnly = true)]
    public string Node => _controller.Node.InstanceName;

    [PropertyOrder(2)]
    [Property(
        Text = AsuDbLocalizationDictionary.Шкаф,
        TypeConverter = typeof(NodeCabinetConverter))]
    public string Cabinet
    {
        get { return _cabinet.Position; }
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            // The move is left entirely to NodeCabinet.MoveTo; nothing is checked or reported
            // here.
            _cabinet.MoveTo(value);
        }
    }

    /// <summary>The cabinet converter's picker values.</summary>
    public ImmutableArray<string> CabinetChoices => _cabinet.Choices;

    [PropertyOrder(3)]
    [Property(
        Text = PlatformLocalizationDictionary.НомерМодуля,
        ReadOnly = true)]
    public string Position => _controller.Unit.Position;

    [PropertyOrder(4)]
    [Property(
        Text = AsuDbLocalizationDictionary.Прибор,
        ReadOnly = true)]
    public string Device =>
        _controller.Device?.DbName ??
        AsuProjectEditorLocalizationDictionary.ПриборНеНайден
            .GetLocalizedString();

    [PropertyOrder(5)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.ТаблицаПрибора,
        ReadOnly = true)]
    public string DeviceTable =>
        _controller.Device is IDbObject device
            ? _model.TableTitleOf(device)
            : string.Empty;

    [PropertyOrder(6)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.Портов,
        ReadOnly = true)]
    public int Capacity => _controller.TotalCapacity;

    [PropertyOrder(7)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.Сигналов,
        ReadOnly = true)]
    public int SignalCount => _controller.Signals.Length;

    [PropertyOrder(8)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.Свободно,
        ReadOnly = true)]
    public int Free => _controller.TotalFree;

    [PropertyOrder(9)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.ПоТипам,
        ReadOnly = true)]
    public string ByType => _controller.Summary();

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.ВСпецификации)]
    public bool InSpecification
    {
        get
        {
            // Inclusion is keyed by node and unit, so it is kept by the node service rather than
            // on a cabinet-device row.
            return _model.Nodes.InSpecification(
                _controller.Node,
                _controller.Unit);
        }

        set
        {
            _model.Nodes.SetInSpecification(
                _controller.Node,
                _controller.Unit,
                value);
        }
    }
}
