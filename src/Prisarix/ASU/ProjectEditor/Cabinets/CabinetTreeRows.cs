/*
 * Builds a cabinet tree's rows. A black-box row comes first, followed by one row per cabinet.
 * Under these sit rows for controllers, modules, connectors, device links, signal types, ports and
 * signals. Of creates a fresh instance for each call. While CabinetRow and AddNodeControllers run,
 * that instance's _targets builder collects connect targets, and Of freezes them into the returned
 * CabinetTree only after every row exists. The black-box row is built before the cabinet rows
 * because its SignalTarget becomes the disconnect target for the signal rows of every project
 * controller and module. Node controllers get no signal drop targets.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Signals;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Builds a subtree's cabinet rows from its layout and collects the connect targets of the cabinet controllers.
/// </summary>
internal sealed class CabinetTreeRows {
    private readonly CabinetRowServices _cabinetServices;
    private readonly RowServices _services;
    private readonly SignalRowFactory _signalRows;
    private readonly NodeDeviceRowFactory _deviceRows;
    /// <summary>
    /// Device-link network for the whole layout, fetched once in Of. Each controller uses it to
    /// look up its own SlotLinks.
    /// </summary>
    private readonly Core.ProjectModel.Links.DeviceNetwork _network;
    /// <summary>
    /// Shared by all row-building methods of this instance. Of reads it only after the black box
    /// and every cabinet have been built, so it holds every target in build order.
    /// </summary>
    private readonly ImmutableArray<ConnectTarget>.Builder _targets;

    private CabinetTreeRows(CabinetRowServices services, SignalRowFactory signalRows,
            Core.ProjectModel.Links.DeviceNetwork network) {
        _cabinetServices = services;
        _services = services.Rows;
        _signalRows = signalRows;
        // Mounted-device rows take their table titles from the model and their controllers from
        // the signal row factory.
        _deviceRows = new NodeDeviceRowFactory(services.Rows.Model.TableTitleOf, signalRows.Controllers);
        _network = network;
        _targets = ImmutableArray.CreateBuilder<ConnectTarget>();
    }

    /// <summary>
    /// The display rows and connect targets of <paramref name="layout"/>, limited to the nodes under
    /// <paramref name="part"/> when one is given.
    /// </summary>
    public static CabinetTree Of(CabinetLayout layout, DbAsuSystemElement part, CabinetRowServices services,
        SignalRowFactory signalRows) {
        Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        Guard.ThrowIf.Argument.IsNull(signalRows, nameof(signalRows));

        AsuProjectModel model = services.Rows.Model;
        // The network is taken from the full layout, even when part narrows the nodes below.
        var rows = new CabinetTreeRows(services, signalRows, model.DeviceLinks.NetworkOf(layout));
        // With no part, the whole layout's nodes and black box are shown. With a part, only the
        // nodes under it are kept and the black box is narrowed to them. The cabinet rows below
        // still come from every cabinet in layout.Cabinets either way.
        ImmutableArray<DbAsuNodeInstance> nodes = part is null ? layout.Nodes : model.Nodes.NodesUnder(part);
        Core.ProjectModel.Cabinets.BlackBox blackBox = part is null ? layout.BlackBox : layout.BlackBox.Within(nodes);

        // Built first because each cabinet row needs its SignalTarget as the target that
        // disconnects signals.
        BlackBoxTreeItem blackBoxRow = rows.BlackBoxRow(blackBox, nodes, part);
        ImmutableArray<CabinetTreeItem> cabinetRows = layout.Cabinets
            .Select(contents => rows.CabinetRow(contents, blackBoxRow.SignalTarget))
            .ToImmutableArray();

        // Both arrays put the black box first and then the cabinets in layout order, so index i in
        // items and in controllerPlaces refers to the same row. For example, two cabinets give
        // three items and three places.
        ImmutableArray<IItem> items = cabinetRows.Cast<IItem>().Prepend(blackBoxRow).ToImmutableArray();
        ImmutableArray<ControllerPlace> controllerPlaces = cabinetRows.Select(cabinet => cabinet.ControllerPlace)
            .Prepend(blackBoxRow.ControllerPlace).ToImmutableArray();
        return new CabinetTree(items, rows._targets.ToImmutable(), controllerPlaces);
    }

    #region Black box

    /// <summary>
    /// Node controllers go first. After them comes one need row per connection need in display
    /// order, with that need's device connections beneath it.
    /// </summary>
    private BlackBoxTreeItem BlackBoxRow(Core.ProjectModel.Cabinets.BlackBox box, ImmutableArray<DbAsuNodeInstance> nodes,
            DbAsuSystemElement? part) {
        var item = new BlackBoxTreeItem(box, nodes, part, _services);
        AddNodeControllers(item, item.ControllerPlace, box.NodeControllers);

        // The disconnect target is null here, so signals shown under the black box offer no
        // further disconnect drop.
        var place = new SignalRowPlace(item.Key, null, _signalRows, _services.Menu);
        foreach (ConnectionNeedTreeItem need in box.Needs.InDisplayOrder().Select(need => new ConnectionNeedTreeItem(place, need, item.SignalTarget))) {
            AddSignals(need, place.Under(need.Key));
            item.Children.Add(need);
        }

        return item;
    }

    #endregion

    #region Row building

    /// <summary>
    /// Children are added in a fixed order: node controllers, then standing project controllers
    /// each followed by its modules, then mounted devices.
    /// </summary>
    private CabinetTreeItem CabinetRow(CabinetContents contents, ISignalTarget? blackBox) {
        var item = new CabinetTreeItem(contents, _cabinetServices);
        AddNodeControllers(item, item.ControllerPlace, contents.NodeControllers);

        foreach (ProjectController controller in contents.Standing) {
            // Project controllers key their slot links by their database row, while node
            // controllers key them by node and unit.
            SlotLinks links = SlotLinks.Of(_network, NetworkKey.Of(controller.Row));
            var controllerItem = new ProjectControllerTreeItem(controller, item.Key, _services, links);
            // Every standing project controller is offered as a connect target (flag false), and
            // every module below is too (flag true). Node controllers are offered only when they
            // have a link end.
            _targets.Add(new ConnectTarget(item.ControllerPlace, controllerItem, false));
            // Controller connectors have no host label and show the controller's slot links.
            AddConnectors(controllerItem, controller.Connectors, new ConnectorJoins(ConnectorHost.None, links));
            // The drop targets are bound to the controller's own row, and disconnect drops go to
            // the black box passed in.
            AddTypes(controllerItem, ControllerPart.Of(controller).WithLinks(links), TargetsOn(controllerItem, controller.Row, blackBox));

            foreach (ProjectModule module in controller.Modules) {
                var moduleItem = new ModuleTreeItem(module, controller, _services);
                _targets.Add(new ConnectTarget(item.ControllerPlace, moduleItem, true));
                // Module connectors are labelled with the controller's title and the module's host
                // port label, and they get SlotLinks.None instead of the controller's links.
                AddConnectors(moduleItem, module.Connectors, new ConnectorJoins(new ConnectorHost(
                    controller.Row.Title(), module.HostPortLabel), SlotLinks.None));
                // A module's ports receive drops aimed at the module's row, not its controller's.
                AddTypes(moduleItem, ControllerPart.Of(module), TargetsOn(moduleItem, module.Row, blackBox));
                controllerItem.Children.Add(moduleItem);
            }

            item.Children.Add(controllerItem);
        }

        foreach (MountedDevice mounted in contents.Mounted) {
            item.Children.Add(MountedDeviceTreeItem.Of(mounted, item.Key, _deviceRows, _cabinetServices));
        }

        return item;
    }

    /// <summary>
    /// Shared by the black-box row and cabinet rows. The place decides which controller place any
    /// connect target is listed under.
    /// </summary>
    private void AddNodeControllers<TRow>(TRow row, ControllerPlace place,
        ImmutableArray<NodeController> controllers) where TRow : IProjectRow, IItemComposite {
        foreach (NodeController controller in controllers) {
            SlotLinks links = SlotLinks.Of(_network, NetworkKey.Of(controller.Node, controller.Unit));
            var controllerItem = new NodeControllerTreeItem(controller, row.Key, _cabinetServices, links);
            // A node controller without a link end has nothing to connect, so it gets a row but is
            // not offered as a target.
            if (controllerItem.LinkEnd is not null) {
                _targets.Add(new ConnectTarget(place, controllerItem, false));
            }

            AddConnectors(controllerItem, controller.Connectors, new ConnectorJoins(ConnectorHost.None, links));
            // Node controllers and their modules get SignalTargets.None, so none of their rows
            // accept port, kind or disconnect drops.
            AddTypes(controllerItem, ControllerPart.Of(controller).WithLinks(links), SignalTargets.None);
            foreach (NodeModule module in controller.Modules) {
                var moduleItem = new NodeModuleTreeItem(module, controllerItem.Key, _cabinetServices);
                AddConnectors(moduleItem, module.Connectors, new ConnectorJoins(new ConnectorHost(
                    controller.Title(), module.HostPortLabel), SlotLinks.None));
                AddTypes(moduleItem, ControllerPart.Of(module), SignalTargets.None);
                controllerItem.Children.Add(moduleItem);
            }

            row.Children.Add(controllerItem);
        }
    }

    /// <summary>
    /// Adds a row for each connector of <paramref name="device"/>, with the links joined at it.
    /// </summary>
    private void AddConnectors<TDevice>(TDevice device, ImmutableArray<Connector> connectors, ConnectorJoins joins)
            where TDevice : IProjectRow, IItemComposite {
        // Each connector lists the links whose end matches its connection's TrainId.
        foreach (Connector connector in connectors) {
            var connectorItem = new ConnectorTreeItem(connector, device.Key, joins, _services.Menu);
            AddLinks(connectorItem, joins.Links.At(connector.Connection.TrainId));
            device.Children.Add(connectorItem);
        }
    }

    /// <summary>
    /// Adds a row for each device link ending at <paramref name="slot"/>.
    /// </summary>
    private void AddLinks<TSlot>(TSlot slot, ImmutableArray<LinkSide> links)
            where TSlot : IProjectRow, IItemComposite {
        foreach (LinkSide link in links) {
            slot.Children.Add(new DeviceLinkTreeItem(link, slot.Key, _services, _signalRows.CableFieldsOf));
        }
    }

    /// <summary>
    /// Adds a row for each signal type filled on the controller, holding its ports with their links and signals,
    /// followed by the signals not placed on a port.
    /// </summary>
    private void AddTypes<TController>(TController controller, ControllerPart part, SignalTargets targets)
            where TController : IProjectRow, IItemComposite {
        // One place per controller. Type rows nest under it through Under(row.Key), and signals of
        // many-signal ports nest one level further under the port's key.
        var type = new SignalRowPlace(controller.Key, targets.DisconnectTarget, _signalRows, _services.Menu);
        // Each filled signal type gets a row whose kind target comes from targets, so a non-null
        // target can accept drops aimed at all ports of that kind.
        foreach (TypeFill fill in part.Fill.Types.InDisplayOrder()) {
            var row = new ControllerTypeTreeItem(type, fill, targets.KindTargetOf(fill.Kind));
            SignalRowPlace inRow = type.Under(row.Key);
            foreach (ControllerPort port in fill.Ports) {
                var portRow = new ControllerPortTreeItem(port, part, targets.PortTargetOf(port), inRow);
                // Port links are matched by port.Id, unlike connectors, which match on TrainId.
                AddLinks(portRow, part.Links.At(port.Id));
                // Only ports that take many signals list their signals as child rows. Other ports
                // get a row with their links but no signal rows.
                if (port.TakesMany) {
                    SignalRowPlace inPort = inRow.Under(portRow.Key);
                    foreach (ControllerPortSignal signal in port.Signals) {
                        portRow.Children.Add(new DeviceConnectionTreeItem(signal, portRow.SignalTarget, inPort));
                    }
                }

                row.Children.Add(portRow);
            }

            // Signals not placed on any port come after all port rows and use the type row's own
            // drop target.
            foreach (DeviceConnection unplaced in fill.Unplaced) {
                row.Children.Add(new DeviceConnectionTreeItem(unplaced, row.SignalTarget, inRow));
            }

            controller.Children.Add(row);
        }
    }

    /// <summary>
    /// The targets the device's signals can be dropped on: one port of it, its ports of one kind - only while the
    /// row takes signals - or the black box for disconnecting.
    /// </summary>
    private SignalTargets TargetsOn(ISignalTargetRow row, DbAsuCabinetDevice device, ISignalTarget? blackBox) {
        CabinetWiring wiring = _services.Model.Wiring;
        // Checked once, when the targets are built. If the row had no SignalTarget at that moment,
        // every kind lookup returns null, while port lookups are not affected by this check.
        bool takes = row.SignalTarget is not null;
        // Port targets depend only on the port. PortTarget returns null for a port id of zero or
        // less, and otherwise aims at that single port.
        return new(port => PortTarget(device, port), kind => {
                       if (!takes) {
                           return null;
                       }

                       return new ControllerSignalTarget(wiring, device, DropAim.OnPortsOf(kind));
                   },
                   blackBox);
    }

    /// <summary>
    /// The target on one port of <paramref name="device"/>, or null while the port has no id.
    /// </summary>
    private ISignalTarget? PortTarget(DbAsuCabinetDevice device, ControllerPort port) => port.Id > 0
        ? new ControllerSignalTarget(_services.Model.Wiring, device, DropAim.OnPort(port.Id))
        : null;

    /// <summary>
    /// Adds the device connections of one signal type's need beneath its row.
    /// </summary>
    private static void AddSignals(SignalTypeTreeItem typeItem, SignalRowPlace place) {
        // Each connection of the need becomes a row that shares the need row's drop target and the
        // place given by the caller.
        foreach (DeviceConnection connection in typeItem.Need.Connections) {
            typeItem.Children.Add(new DeviceConnectionTreeItem(connection, typeItem.SignalTarget, place));
        }
    }

    #endregion

    /// <summary>
    /// Bundles the three ways a signal can be dropped: on one port, on all ports of one kind, or
    /// onto the disconnect target. Any of them may yield null, meaning no drop there.
    /// </summary>
    private sealed record SignalTargets(
        Func<ControllerPort, ISignalTarget?> PortTargetOf,
        Func<PortKind, ISignalTarget?> KindTargetOf,
        ISignalTarget? DisconnectTarget) {
        /// <summary>
        /// Used for node controllers and their modules, so no port, kind or disconnect drops are
        /// offered.
        /// </summary>
        public static SignalTargets None { get; } = new(_ => null, _ => null, null);
    }
}
