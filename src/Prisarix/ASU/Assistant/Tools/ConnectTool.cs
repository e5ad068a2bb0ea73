/*
 * Connects the signals of chosen nodes to one cabinet device, or only previews the result. Run
 * resolves the device, the nodes, an optional port and an optional catalog cable line. It takes
 * the nodes' waiting signals from the layout's black box and, with move, also those standing on
 * other devices. A real connect runs inside StartedBy, which also reports the cable lines it
 * began, and the chosen cable is then set on those lines. Notes explain signals that are left
 * over, stand elsewhere or are held by complexes, and the tool fails when nothing connects but
 * some signals remain.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Подключает сигналы выбранных узлов (по именам или по элементу) к устройству шкафа:
/// ожидающие, а с `move` — и те, что стоят на других устройствах. В предпросмотре только
/// показывает, что встанет; при подключении на начатые кабельные линии ставится кабель,
/// выбранный в каталоге.
/// </summary>
public static class ConnectTool
{
    /// <summary>
    /// Сколько подключённых сигналов показывается поштучно; об остальных говорит `get_signals`.
    /// </summary>
    public const int MaxListed = 20;

    /// <summary>Сколько марок показывается в перечислениях отказа.</summary>
    private const int MaxTags = 10;

    /// <summary>Подключает выбранное; в предпросмотре только считает. Кабель ставится на
    /// начатые линии лишь при настоящем подключении, если хоть один сигнал встал.</summary>
    public static ConnectResult Run(AssistantContext context, ConnectArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        var device = CabinetDeviceAddresses.Find(model, ToolArgs.Required(args.Device, "device"));
        var nodes = NodesOf(model, args);
        // The node ids filter the black box's waiting signals down to the chosen nodes.
        var ids = nodes.Select(node => node.DbId).ToHashSet();
        // Without a port this is 0, and PortIdOf throws for an unknown one.
        var portId = PortIdOf(device, args.Port);
        // A blank cable argument means no cable is set, so the catalog is not searched.
        var line = string.IsNullOrWhiteSpace(args.Cable) ? null : LineCables.Find(context.Catalog, args.Cable);
        var layout = model.Cabinets.Layout();
        var masks = layout.Masks;
        // Maps each placed signal's key to the address of the device it stands on.
        var places = SignalPlaces.Of(layout);
        var address = CabinetDeviceAddresses.Of(device);
        // Signals missing from places are skipped, and so are those already on the target address.
        var elsewhere = nodes.SelectMany(static node => node.Connections())
            .Where(signal => places.TryGetValue(signal.Key, out var place) && place != address)
            .ToImmutableArray();
        var waiting = layout.BlackBox.Waiting.Where(signal => ids.Contains(signal.Node.DbId)).ToImmutableArray();
        // Without move only waiting signals are connected, and signals elsewhere turn into notes
        // instead.
        var signals = args.Move ? waiting.AddRange(elsewhere) : waiting;
        // The preview runs in every mode: in preview it is the reported result, otherwise its
        // Moved count only decides whether the cable object is brought.
        var transfer = model.Wiring.PreviewConnect(signals, device, portId);
        var cable = args.Preview || transfer.Moved == 0 ? null : line?.Bring<Prisarix.Data.IDbObject>();

        // In preview no cable lines are started, so an empty array stands in the tuple beside the
        // preview result.
        var (moved, started) = args.Preview
            ? new StartedLines<SignalTransfer>(transfer, ImmutableArray<CableLine>.Empty)
            : model.Cables.StartedBy(() => model.Wiring.Connect(signals, device, portId));
        // Left holds overflow signals first, then unfit ones, and this order carries into the
        // reported tags.
        var left = moved.Overflow.AddRange(moved.Unfit);
        // With move the signals elsewhere are part of the connect, so they need no note.
        var notes = args.Move ? ImmutableArray<string>.Empty : NotesOf(elsewhere, places);
        // The complex note appears only when nothing moved and nothing was left, that is, when
        // nothing was there to connect.
        if (moved.Moved == 0 && left.IsEmpty) notes = notes.AddRange(HeldByComplexes(nodes));
        var where = HasModules(model, device) ? address + " or of its modules" : address;
        notes = notes.AddRange(LeftNotes(moved.Overflow, $"no free port of {where} takes it", masks))
            .AddRange(LeftNotes(moved.Unfit, $"no port of {where} takes it", masks));

        // Ни один сигнал не встал, а неподключённые есть — отказ с перечнем причин.
        if (!args.Preview && moved.Moved == 0 && !left.IsEmpty)
            throw new ToolFailure("refused", $"No signal is connected: {string.Join("; ", notes)}");

        // Placed views are built only after a real connect that moved something; for example, 25
        // placed signals list 20 and add a note about the other 5.
        var shown = args.Preview || moved.Moved == 0 ? ImmutableArray<PlacedSignalView>.Empty : PlacedOf(model, signals, left);
        if (shown.Length > MaxListed)
            notes = notes.Add($"{shown.Length - MaxListed} more placed signals are not listed: get_signals tells where they stand");

        // The started-line count is reported even when no cable was set on those lines.
        return new ConnectResult(
            moved.Moved,
            shown.Take(MaxListed).ToImmutableArray(),
            left.Select(signal => signal.TagBy(masks)).ToImmutableArray(),
            args.Preview,
            notes,
            started.Length,
            ChooseCableFor(model, started, cable));
    }

    /// <summary>
    /// Reads the layout again after the connect, so positions reflect the new wiring; left signals
    /// and signals with no stand are skipped.
    /// </summary>
    private static ImmutableArray<PlacedSignalView> PlacedOf(
        Prisarix.ASU.Core.ProjectModel.AsuProjectModel model,
        ImmutableArray<DeviceConnection> signals,
        ImmutableArray<DeviceConnection> left)
    {
        var layout = model.Cabinets.Layout();
        var stands = SignalStands.Of(layout);
        var unplaced = left.Select(static signal => signal.Key).ToHashSet();
        var built = ImmutableArray.CreateBuilder<PlacedSignalView>();

        foreach (var signal in signals.Where(signal => !unplaced.Contains(signal.Key)))
        {
            if (!stands.TryGetValue(signal.Key, out var stand)) continue;
            built.Add(new PlacedSignalView(signal.TagBy(layout.Masks), stand.Device, stand.Port, stand.Marking));
        }

        return built.ToImmutable();
    }

    /// <summary>
    /// Returns null when no cable was chosen, no line was started or SetCable refuses; otherwise it
    /// returns the cable's description.
    /// </summary>
    private static string? ChooseCableFor(Prisarix.ASU.Core.ProjectModel.AsuProjectModel model, ImmutableArray<CableLine> started, Prisarix.Data.IDbObject? cable)
    {
        if (cable == null || started.IsEmpty)
            return null;
        if (!model.Cables.SetCable(started.Select(static line => line.Key).ToImmutableArray(), cable))
            return null;
        return LineCables.Describe(cable);
    }

    /// <summary>
    /// Exactly one source is accepted, and a blank element counts as absent. Listed names that
    /// resolve to the same node keep only the first; an element yields all nodes under it. Both
    /// sources or neither raise invalid_argument.
    /// </summary>
    private static ImmutableArray<DbAsuNodeInstance> NodesOf(Prisarix.ASU.Core.ProjectModel.AsuProjectModel model, ConnectArgs args)
    {
        var name = string.IsNullOrWhiteSpace(args.Element) ? null : args.Element;
        return (args.Nodes, name) switch
        {
            ({ IsDefaultOrEmpty: false }, null) => args.Nodes.Value.Select(name => NodeNames.Find(model, name)).DistinctBy(static node => node.DbId).ToImmutableArray(),
            (null or { IsDefaultOrEmpty: true }, string element) => model.Nodes.NodesUnder(ElementNumbers.Find(model, element)),
            _ => throw new ToolFailure("invalid_argument", "Give exactly one of nodes, element"),
        };
    }

    /// <summary>
    /// The port number is looked up on the catalog device, and its connection's TrainId is the port
    /// id. A missing port or an id of 0 or less fails, with the port titles attached to the error.
    /// </summary>
    private static int PortIdOf(DbAsuCabinetDevice device, int? port)
    {
        if (port == null)
            return 0;

        var id = NumberedPort.Find(device.CatalogDevice, port.Value)?.Connection.TrainId ?? 0;
        if (id <= 0)
            throw new ToolFailure("invalid_argument", $"{device.Position} has no port {port} to put signals on", NumberedPort.TitlesOf(device.CatalogDevice));
        return id;
    }

    /// <summary>
    /// The places indexer cannot miss here, because elsewhere holds only keys found by TryGetValue;
    /// one note is written per device address.
    /// </summary>
    private static ImmutableArray<string> NotesOf(ImmutableArray<DeviceConnection> elsewhere, ConstantDictionary<SignalKey, string> places)
        => elsewhere.GroupBy(signal => places[signal.Key])
            .Select(group => $"{NamesOf(group)}: {group.Count()} signal(s) stand on {group.Key}; give move to take them from there")
            .ToImmutableArray();

    /// <summary>Заметка о сигналах узлов, что стоят на контроллерах, которые приносит их
    /// комплекс: оттуда они не уходят.</summary>
    private static ImmutableArray<string> HeldByComplexes(ImmutableArray<DbAsuNodeInstance> nodes)
    {
        // A signal counts as held when it has a TemplateHolder.
        var held = nodes.SelectMany(static node => node.Connections()).Where(static signal => signal.TemplateHolder != null).ToImmutableArray();
        return held.IsEmpty
            ? ImmutableArray<string>.Empty
            : ImmutableArray.Create($"{NamesOf(held)}: {held.Length} signal(s) stand on the controllers their complex brings and stay there");
    }

    /// <summary>
    /// Left signals are grouped by the title of the port kind their connection type needs, giving
    /// one note per kind.
    /// </summary>
    private static ImmutableArray<string> LeftNotes(ImmutableArray<DeviceConnection> left, string why, Prisarix.ASU.Core.ProjectModel.Marking.MarkingMasks masks)
        => left.GroupBy(static signal => PortKind.NeededBy(AsuDeviceExtensions.ConnectionType(signal.Connection)).Title)
            .Select(group => $"{TagsOf(group.ToImmutableArray(), masks)} need {group.Key}: {why}; add a module with such ports, find_catalog finds it by signalType, or take another device")
            .ToImmutableArray();

    /// <summary>Висит ли на устройстве в его шкафу хоть один модуль — тогда отказ говорит
    /// и о портах модулей.</summary>
    private static bool HasModules(Prisarix.ASU.Core.ProjectModel.AsuProjectModel model, DbAsuCabinetDevice device)
    {
        // A device with no cabinet is treated as having no modules.
        var cabinet = device.Cabinet;
        // A module is a device in the same cabinet whose HostId equals this device's DbId.
        return cabinet != null && model.CabinetDevices.DevicesOf(cabinet).Any(hung => hung.HostId == device.DbId);
    }

    /// <summary>Первые марки списка, не больше <see cref="MaxTags"/>, и сколько ещё
    /// осталось.</summary>
    private static string TagsOf(ImmutableArray<DeviceConnection> signals, Prisarix.ASU.Core.ProjectModel.Marking.MarkingMasks masks)
    {
        var head = string.Join(", ", signals.Take(MaxTags).Select(signal => signal.TagBy(masks)));
        // For example, 13 signals give 10 tags followed by "and 3 more".
        return signals.Length <= MaxTags ? head : $"{head} and {signals.Length - MaxTags} more";
    }

    /// <summary>
    /// Each node name appears once, in the order it is first met.
    /// </summary>
    private static string NamesOf(IEnumerable<DeviceConnection> signals)
        => string.Join(", ", signals.Select(signal => signal.Node.InstanceName).Distinct());
}
