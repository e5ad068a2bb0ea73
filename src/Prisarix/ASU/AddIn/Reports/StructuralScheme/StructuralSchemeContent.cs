/*
 * Builds the sections of a structural scheme from a project model: one section per cabinet in the
 * layout, then one for the black box that also lists its waiting, unconnected assignments.
 * Sections computes the layout and device network once, then creates an instance that holds the
 * layout and a table of cable marks keyed by cable line. It asks that instance for each section.
 * Every section turns its controllers into parts with node and bus rows, attaches links to devices
 * outside the cabinet, and gathers links between its own controllers. Sections with no rows come
 * back null and are dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// Содержимое структурной схемы АСУ ТП: разделы шкафов со связями между устройствами и панелями.
/// </summary>
public sealed partial class StructuralSchemeContent
{
    private readonly CabinetLayout _layout;
    /// <summary>
    /// Holds only lines whose cable name is non-blank after trimming, so a line without a cable, or
    /// with a whitespace name, has no entry here.
    /// </summary>
    private readonly ConstantDictionary<CableLineKey, string> _cables;

    private StructuralSchemeContent(CabinetLayout layout, ImmutableArray<CableLine> lines)
    {
        _layout = layout;

        var cables = ConstantDictionary.CreateBuilder<CableLineKey, string>(0);
        foreach (var line in lines)
        {
            // Trimming before the length check means a name of only spaces is skipped. TryAdd
            // keeps the first mark when two lines share a key.
            var mark = line.Cable?.DbName.Trim();
            if (mark != null && mark.Length > 0)
                cables.TryAdd(line.Key, mark);
        }
        _cables = cables.MoveToConstant();
    }

    /// <summary>
    /// Разделы схемы: шкаф за шкафом, каждый со своими контроллерами и панелями, и отдельный
    /// раздел не подключённых к ним назначений.
    /// </summary>
    public static ImmutableArray<StructuralSection> Sections(
        AsuProjectModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        // The same layout feeds the network, the cable lines and the instance, so all of them
        // describe one arrangement of cabinets.
        var layout = model.Cabinets.Layout();
        var network = model.DeviceLinks.NetworkOf(layout);
        var content = new StructuralSchemeContent(layout, model.Cables.Lines(layout));

        // Cabinet sections pass an empty waiting list, so the not-connected row can only appear in
        // the black-box section, which also has an empty position. OfType drops the null sections.
        var sections = layout.Cabinets
            .Select(contents => content.Section(
                CabinetNames.ElementTitle(model, contents.Element),
                contents.Cabinet.Position,
                CabinetController.Of(contents, network),
                ImmutableArray<DeviceConnection>.Empty))
            .Append(content.Section(
                BlackBoxName.Text,
                string.Empty,
                CabinetController.Of(layout.BlackBox, network),
                layout.BlackBox.Waiting))
            .OfType<StructuralSection>();

        return sections.ToImmutableArray();
    }

    /// <summary>
    /// Раздел из контроллеров шкафа; null — когда в нём нет ни одной строки.
    /// </summary>
    private StructuralSection? Section(
        string title,
        string cabinet,
        ImmutableArray<CabinetController> cabinetControllers,
        ImmutableArray<DeviceConnection> waiting)
    {
        // These device keys must exist before any controller is built, because each controller's
        // outside peers are filtered against them.
        var inside = DevicesOf(cabinetControllers);
        var controllers = cabinetControllers
            .Select(controller => Controller(controller, inside))
            .ToImmutableArray();
        // LinksInside pairs the two arrays by index. Select keeps the order, so controllers[i] is
        // built from cabinetControllers[i].
        var links = LinksInside(cabinetControllers, controllers);

        // For example, a cabinet with no controllers and nothing waiting ends with an empty row
        // list and yields null.
        var rows = waiting.IsEmpty
            ? controllers
            : controllers.Add(NotConnected(waiting));

        return rows.IsEmpty
            ? null
            : new StructuralSection(title, cabinet, rows, links);
    }

    /// <summary>
    /// Не подключённые назначения — отдельной строкой.
    /// </summary>
    private StructuralController NotConnected(ImmutableArray<DeviceConnection> waiting) =>
        new(new StructuralPart(
            AsuAddinLocalizationDictionary.НеПодключены.GetLocalizedString(),
            string.Empty,
            NodeLinks(waiting, _ => string.Empty),
            ImmutableArray<BusLink>.Empty),
        ImmutableArray<StructuralPart>.Empty);

    /// <summary>
    /// Идентификаторы устройств, стоящих в шкафу, — по ним панели, выходящие в другие шкафы,
    /// отделяются от связей внутри шкафа.
    /// </summary>
    private static ImmutableHashSet<NetworkKey> DevicesOf(
        ImmutableArray<CabinetController> controllers)
    {
        var devices = ImmutableHashSet.CreateBuilder<NetworkKey>();
        foreach (var controller in controllers)
        {
            // A controller with no device end adds no key. Its links are then never treated as
            // inside links.
            if (controller.Controller.Links.Device is { } end)
                devices.Add(end.Device);
        }
        return devices.ToImmutable();
    }

    /// <summary>
    /// Контроллер шкафа с его модулями; у самого контроллера — связи с устройствами вне шкафа.
    /// </summary>
    private StructuralController Controller(
        CabinetController controller,
        ImmutableHashSet<NetworkKey> inside) =>
        new(Part(controller.Controller).WithPeers(PeersOutside(controller.Controller.Links, inside)),
            controller.Modules.Select(Part).ToImmutableArray());

    /// <summary>
    /// Связи с устройствами, стоящими не в этом шкафу, вместе с маркой кабеля.
    /// </summary>
    private ImmutableArray<PeerLink> PeersOutside(SlotLinks links, ImmutableHashSet<NetworkKey> inside) =>
        links.All()
            .Where(side => !inside.Contains(side.There.Key))
            .Select(side => new PeerLink(LabelOf(side.Slot), side.There.Title(), LabelOf(side.OtherSlot))
            {
                Cable = CableOf(CableLineKey.OfPort(side.Head))
            })
            .ToImmutableArray();

    /// <summary>
    /// Связи между контроллерами одного шкафа, каждая по одному разу.
    /// </summary>
    private ImmutableArray<CabinetLink> LinksInside(
        ImmutableArray<CabinetController> cabinetControllers,
        ImmutableArray<StructuralController> controllers)
    {
        // Maps each controller's device key to its built part, so a link's far end can be resolved
        // to a part drawn in this cabinet.
        var parts = new Dictionary<NetworkKey, StructuralPart>();
        for (var index = 0; index < cabinetControllers.Length; index++)
        {
            if (cabinetControllers[index].Controller.Links.Device is { } end)
                parts[end.Device] = controllers[index].Controller;
        }

        // A link between two controllers of one cabinet is seen from both ends. drawn.Add returns
        // false on the second visit, so each link is listed once. For A linked to B, A's pass adds
        // A→B and B's pass skips it.
        var drawn = new HashSet<NetworkLink>();
        var lines = ImmutableArray.CreateBuilder<CabinetLink>();
        for (var index = 0; index < cabinetControllers.Length; index++)
        {
            foreach (var side in cabinetControllers[index].Controller.Links.All())
            {
                if (parts.TryGetValue(side.There.Key, out var peer) && drawn.Add(side.Link))
                    lines.Add(new CabinetLink(controllers[index].Controller, LabelOf(side.Slot), peer,
                        LabelOf(side.OtherSlot)));
            }
        }
        return lines.ToImmutable();
    }

    /// <summary>
    /// A null slot, or a slot with a null label, gives an empty label.
    /// </summary>
    private static string LabelOf(NetworkSlot? slot) => slot?.Label ?? string.Empty;

    /// <summary>
    /// Часть контроллера с её узлами и шинами: узлы — с портов на один сигнал вместе с кабелями
    /// к ним, не поместившиеся сигналы — отдельной строкой, шины — с портов на много устройств.
    /// </summary>
    private StructuralPart Part(ControllerPart part)
    {
        // Ports taking one signal become node rows with their cables. Ports taking many become bus
        // rows, so every port goes to exactly one of the two.
        var fill = part.Fill;
        var signals = fill.Ports
            .Where(port => !port.TakesMany)
            .ToImmutableArray();
        // Pairs each signal's node with the cable line of its port. Distinct keeps a node reached
        // twice through one line from counting that cable twice. The lookup then lists a node's
        // lines.
        var lines = signals
            .SelectMany(port => port.Signals, (port, placed) => (Node: placed.Signal.Node.DbId, Line: part.LineOf(port)))
            .Distinct()
            .ToLookup(pair => pair.Node, pair => pair.Line);

        var nodes = NodeLinks(
            signals.SelectMany(port => port.Signals, (_, placed) => placed.Signal).ToImmutableArray(),
            node => CablesOf(lines[node]));
        // Signals that found no port, across all port types, are summarised in one extra row
        // rather than dropped.
        var unused = fill.Types
            .SelectMany(type => type.Unplaced)
            .ToImmutableArray();
        if (!unused.IsEmpty)
            nodes = nodes.Add(new NodeLink(
                AsuAddinLocalizationDictionary.НеХватилоПорта.GetLocalizedString(),
                KindsOf(unused)));

        // Bus ports with no placed signals are skipped, so no empty bus is drawn.
        var buses = fill.Ports
            .Where(port => port is { TakesMany: true } && !port.Signals.IsEmpty)
            .Select(port => Bus(port) with { Cable = CableOf(part.LineOf(port)) })
            .ToImmutableArray();

        return new StructuralPart(part.Title, part.HostPort, nodes, buses);
    }
    /// <summary>
    /// Rows follow the order of _layout.Nodes, not the order of the signals. A signal whose node id
    /// is not among the layout nodes produces no row. Cable text comes from the callback;
    /// NotConnected passes one that returns empty text.
    /// </summary>
    private ImmutableArray<NodeLink> NodeLinks(
        ImmutableArray<DeviceConnection> signals,
        Func<int, string> cablesOf)
    {
        var byNode = signals.ToLookup(signal => signal.Node.DbId);
        return _layout.Nodes
            .Where(node => byNode.Contains(node.DbId))
            .Select(node => new NodeLink(TitleOf(node), KindsOf(byNode[node.DbId])) { Cables = cablesOf(node.DbId) })
            .ToImmutableArray();
    }

    /// <summary>
    /// Blank marks are dropped and equal marks are counted. Lines with marks A, A, B give "2xA ·
    /// B", with groups in order of first appearance.
    /// </summary>
    private string CablesOf(IEnumerable<CableLineKey> lines) => string.Join(
        " · ",
        lines.Select(CableOf)
            .Where(mark => mark.Length > 0)
            .GroupBy(mark => mark)
            .Select(mark => mark.Count() == 1 ? mark.Key : $"{mark.Count()}x{mark.Key}"));

    /// <summary>
    /// Maps each signal to the port kind its connection type needs and hands the list to the fill
    /// summary.
    /// </summary>
    private static string KindsOf(IEnumerable<DeviceConnection> signals) =>
        FillText.Summary(
            signals.Select(signal => PortKind.NeededBy(signal.Connection.ConnectionType()))
                .ToImmutableArray());

    /// <summary>
    /// Шина с устройствами, подключёнными к её порту, — по одной строке на устройство.
    /// </summary>
    private BusLink Bus(ControllerPort port)
    {
        // One row per device: the first placed signal of each device key supplies the address.
        // When it lacks one, the localized not-enough-address text is shown instead.
        var devices = port.Signals
            .GroupBy(placed => placed.Signal.DeviceKey)
            .Select(device => device.First())
            .Select(placed => new BusDevice(
                placed.LacksAddress
                    ? AsuAddinLocalizationDictionary.НеХватилоАдреса.GetLocalizedString()
                    : placed.Address,
                placed.Signal.DeviceTagBy(_layout.Masks) + " " +
                    placed.Signal.Device.DbName.Trim()))
            .ToImmutableArray();
        return new BusLink(port.Label, devices);
    }

    /// <summary>
    /// Название узла для схемы: имя экземпляра и название его шаблона или объекта каталога.
    /// </summary>
    private static string TitleOf(Prisarix.ObjectLib.ASU.Db.Project.DbAsuNodeInstance node)
    {
        // The template's title is preferred, then the catalog object's name. The outer Trim
        // removes the stray space left when either part is empty.
        var model = node.Template?.DisplayTitle() ?? node.CatalogObject?.DbName ?? string.Empty;
        return (node.InstanceName + " " + model.Trim()).Trim();
    }
}
