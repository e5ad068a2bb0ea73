/*
 * Decides which control modules, modules, signal lines and box devices end up in which cabinet of
 * a project, and collects whatever lands in no cabinet into a BlackBox. The tree overload turns
 * the project tree into ordered cabinet rows and hands them to the main Of. The main Of first
 * places each box's own controllers by the cabinet the box stands in. It then binds the remaining
 * signal lines to ports of top-level cabinet devices. Last, it mounts box devices either in the
 * box's own cabinet or in the cabinet their signal lines first reach. The finished layout answers
 * per-device queries; BySignals rebuilds its signal map on every call instead of caching it.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>Компоновка шкафов: какие модули управления и устройства в какие шкафы встанут.</summary>
public sealed class CabinetLayout
{
  /// <summary>Шкаф установленного устройства по его идентификатору в сигнальном графе.</summary>
  private readonly ConstantDictionary<DeviceKey, CabinetContents> _mountedIn;

  /// <summary>Собирает компоновку из уже расставленных частей.</summary>
  private CabinetLayout(BlackBox        blackBox,
                        ImmutableArray<CabinetContents> cabinets,
                        ImmutableArray<DbAsuNodeInstance> nodes,
                        MarkingMasks      masks)
  {
    BlackBox  = blackBox;
    Cabinets  = cabinets;
    Nodes     = nodes;
    Masks     = masks;
    // Первый попавшийся шкаф с устройством — так идентификатор, попавший в несколько шкафов, не собьёт
    // разбор проекта.
    ConstantDictionary<DeviceKey, CabinetContents>.Builder mountedIn =
      ConstantDictionary.CreateBuilder<DeviceKey, CabinetContents>();
    foreach (CabinetContents contents in cabinets)
      foreach (MountedDevice mounted in contents.Mounted)
        mountedIn.TryAdd(mounted.Key, contents);

    // Frozen once here, so MountedIn is a plain dictionary lookup; a key that appears in no
    // cabinet gives null.
    _mountedIn = mountedIn.MoveToConstant();
  }

  /// <summary>То, что не попало ни в один шкаф компоновки.</summary>
  public BlackBox BlackBox { get; }

  /// <summary>Шкафы проекта по порядку.</summary>
  public ImmutableArray<CabinetContents> Cabinets { get; }

  /// <summary>Состав боксов проекта по порядку.</summary>
  public ImmutableArray<DbAsuNodeInstance> Nodes { get; }

  /// <summary>Маски обозначений устройств проекта.</summary>
  public MarkingMasks Masks { get; }

  /// <summary>Модуль управления, в котором устройство подключено к исполнительному.</summary>
  public ProjectController? Holding(DbAsuCabinetDevice device)
  {
    ThrowIf.Argument.IsNull(device);
    // Cabinets are asked in layout order and the first non-null answer wins; if no cabinet holds
    // the device the result is null.
    return Cabinets.Select(contents => contents.Holding(device))
                   .FirstOrDefault(holder => holder != null);
  }

  /// <summary>Шкаф, в котором установлено устройство <paramref name="device"/>, — если такой есть.</summary>
  public CabinetContents? MountedIn(DeviceKey device) =>
    _mountedIn.TryGetValue(device, out CabinetContents contents) ? contents : null;

  /// <summary>Шкаф, в который заведены сигнальные линии устройства с идентификатором в сигнальном графе, — если такой есть.</summary>
  public CabinetContents? BySignals(DeviceKey device) =>
    CabinetsBySignals(Nodes.SelectMany(node => NodeConnections.Connections(node)).ToImmutableArray(),
                      Cabinets.Select(contents => contents.Signals).ToImmutableArray())
      .TryGetValue(device, out int index)
      ? Cabinets[index]
      : null;

  /// <summary>Компоновка по рядам шкафов проекта.</summary>
  public static CabinetLayout Of(ImmutableArray<DbAsuNodeInstance> nodes,
                                 ImmutableArray<CabinetRows>       cabinets,
                                 SignalRows  signalRows,
                                 LayoutSettings settings)
  {
    ThrowIf.Argument.IsNull(signalRows);
    // The address reserve is passed unchanged into the layout rules used for every cabinet
    // controller.
    double reserve = settings.AddressReserve;
    // Aligned with nodes by index; an entry is null when the box has no cabinet or its cabinet is
    // not one of the layout rows.
    ImmutableArray<DbAsuCabinet?> standing = StandingOf(nodes, cabinets);
    // A box standing in a layout cabinet gets that cabinet's Position; any other box gets
    // string.Empty.
    ImmutableArray<ImmutableArray<NodeController>> nodeControllers =
      nodes.Select((node, index) => NodeControllers.Controllers(node, settings,
                                                                 standing[index]?.Position ?? string.Empty))
           .ToImmutableArray();
    // Every signal connection of every box, in node order; this set is split below into taken,
    // placed and unplaced lines.
    ImmutableArray<DeviceConnection> signals =
      nodes.SelectMany(node => NodeConnections.Connections(node)).ToImmutableArray();
    // These lines are already claimed by box controllers, so LinksByDevice skips them and a line
    // is never bound twice.
    HashSet<SignalKey> taken =
      nodeControllers.SelectMany(controllers => controllers).SelectMany(controller => controller.Signals)
                     .Select(signal => signal.Key)
                     .ToHashSet();
    // Has an entry for every device of every cabinet row, so the indexer in the rule lambda below
    // finds all devices passed to it from those rows.
    Dictionary<int, ImmutableArray<PortLink<DeviceConnection>>> linksOf =
      LinksByDevice(signals, taken, cabinets, signalRows.Links);
    LayoutRules<DeviceConnection, DbAsuCabinetDevice> rules =
      new(device => linksOf[device.DbId], reserve, PortFill<DeviceConnection>.OnPorts, CabinetDeviceRows.Instance);
    // Index-aligned with cabinets: entry i holds the top-level controllers of cabinet row i.
    ImmutableArray<ImmutableArray<ProjectController>> projectControllers =
      cabinets.Select(cabinet => ControllersIn(cabinet.Devices, rules, settings.Masks)).ToImmutableArray();
    HashSet<SignalKey> placed =
      projectControllers.SelectMany(controllers => controllers).SelectMany(controller => controller.Signals)
                        .Select(signal => signal.Key)
                        .ToHashSet();
    // A line belongs to neither a box controller nor a cabinet controller port; such lines go to
    // the BlackBox.
    ImmutableArray<DeviceConnection> unplacedSignals =
      signals.Where(signal => !taken.Contains(signal.Key) && !placed.Contains(signal.Key)).ToImmutableArray();
    // Groups box controllers by the DbId of the cabinet the box stands in. Boxes outside the
    // layout fall under the null key. A missing key yields an empty sequence, so a cabinet with no
    // boxes gets an empty list of box controllers.
    ILookup<int?, ImmutableArray<NodeController>> controllersIn =
      nodes.Select((_, index) => (standing[index]?.DbId, controllers: nodeControllers[index])).ToLookup(
        entry => entry.DbId, entry => entry.controllers);
    // Each cabinet gets the controllers of the boxes standing in it together with its own
    // port-bound controllers.
    ImmutableArray<CabinetControllers> cabinetControllers =
      cabinets.Select((cabinet, index) =>
                        new CabinetControllers(controllersIn[cabinet.Cabinet.DbId]
                                                 .SelectMany(controllers => controllers)
                                                 .ToImmutableArray(),
                                               projectControllers[index])).ToImmutableArray();
    // The lines that actually enter each cabinet; they drive both device mounting and the
    // cabinet's actions.
    ImmutableArray<ImmutableArray<DeviceConnection>> signalsIn =
      cabinetControllers.Select(controllers => controllers.Signals).ToImmutableArray();
    // The device-to-cabinet map is built from the same signalsIn, so a device follows the first
    // cabinet that received one of its lines.
    ImmutableArray<ImmutableArray<MountedDevice>> mounted = MountedOf(nodes, cabinets,
                                                                      CabinetsBySignals(signals, signalsIn));
    ImmutableArray<CabinetContents> byCabinets =
      cabinets.Select((cabinet, index) =>
                        new CabinetContents(cabinet,
                                            cabinetControllers[index],
                                            mounted[index],
                                            ActionsOn(signalsIn[index], signalRows))).ToImmutableArray();
    // The null lookup key collects controllers of boxes that stand in no layout cabinet.
    return new CabinetLayout(
      new BlackBox(controllersIn[null].SelectMany(controllers => controllers).ToImmutableArray(),
                   unplacedSignals,
                   WithoutConnections(nodes, mounted)),
      byCabinets,
      nodes,
      settings.Masks);
  }

  /// <summary>Компоновка по дереву проекта.</summary>
  internal static CabinetLayout Of(ProjectTree tree, SignalRows signalRows, LayoutSettings settings)
  {
    ThrowIf.Argument.IsNull(tree);
    ThrowIf.Argument.IsNull(signalRows);
    // The order is tree element order first, then the order CabinetsOf returns within each
    // element. Row indices built later depend on this order.
    ImmutableArray<CabinetRows> cabinets =
      tree.ElementsInOrder
          .SelectMany(element => tree
                                 .CabinetsOf(element.DbId)
                                 .Select(cabinet => new CabinetRows(cabinet, element, tree.DevicesIn(cabinet.DbId))))
          .ToImmutableArray();
    return Of(tree.NodesInOrder, cabinets, signalRows, settings);
  }

  /// <summary>Шкаф каждого бокса, размещённого в шкафу компоновки.</summary>
  private static ImmutableArray<DbAsuCabinet?> StandingOf(ImmutableArray<DbAsuNodeInstance> nodes,
                                                          ImmutableArray<CabinetRows>       cabinets)
  {
    // If a cabinet id repeats across rows, the first row's cabinet is kept.
    Dictionary<int, DbAsuCabinet> cabinetOf = new();
    foreach (CabinetRows cabinet in cabinets)
      cabinetOf.TryAdd(cabinet.Cabinet.DbId, cabinet.Cabinet);

    // Example: a box whose Cabinet has DbId 12 gets that cabinet only if some row carries DbId 12;
    // otherwise its entry is null.
    return nodes.Select(node => node.Cabinet is { } cabinet && cabinetOf.TryGetValue(cabinet.DbId, out DbAsuCabinet? at)
                                  ? at
                                  : null)
                .ToImmutableArray();
  }

  /// <summary>Устройства боксов, стоящие в шкафах, по шкафам — в шкафу самого бокса или в шкафу их сигнальных линий.</summary>
  private static ImmutableArray<ImmutableArray<MountedDevice>> MountedOf(
    ImmutableArray<DbAsuNodeInstance> nodes,
    ImmutableArray<CabinetRows>        cabinets,
    IReadOnlyDictionary<DeviceKey, int> bySignals)
  {
    // A duplicated cabinet id keeps its first row index, matching StandingOf.
    Dictionary<int, int> cabinetIndex = new();
    for (int index = 0; index < cabinets.Length; index++)
      cabinetIndex.TryAdd(cabinets[index].Cabinet.DbId, index);

    // One builder per cabinet row, in row order, so the result aligns with cabinets.
    List<ImmutableArray<MountedDevice>.Builder> mounted = cabinets.Select(_ => ImmutableArray.CreateBuilder<MountedDevice>()).ToList();
    foreach (DbAsuNodeInstance node in nodes)
    {
      // The box's own cabinet, when it is in the layout, overrides the signal map for every unit
      // of the box; only without it is each unit placed separately by its lines.
      int? index = UnitInstallation.OwnCabinet(node) is { } own && cabinetIndex.TryGetValue(own.DbId, out int at)
                     ? at
                     : null;
      ImmutableArray<DbAsuNodeTemplateUnit> units = node.Units();
      for (int position = 0; position < units.Length; position++)
      {
        DbAsuNodeTemplateUnit unit = units[position];
        // Units not installed in a cabinet are never mounted here.
        if (UnitInstallation.IsMountedInCabinet(unit) is false)
          continue;

        // Example: box 7 with no own cabinet, unit 3; if a line of device (7, 3) first reached
        // cabinet index 2, the unit goes there. With no such line it is skipped and can reach the
        // BlackBox only through WithoutConnections.
        if ((index ?? ByConnections(new DeviceKey(node.DbId, unit.UnitId))) is not { } target)
          continue;

        // Position is the unit's index in node.Units(), not its UnitId.
        mounted[target].Add(new MountedDevice(node, position, unit));
      }
    }

    return mounted.Select(devices => devices.ToImmutable()).ToImmutableArray();

    int? ByConnections(DeviceKey device) =>
      bySignals.TryGetValue(device, out int at) ? at : null;
  }

  /// <summary>Действия сигнальных линий, выполняемые в шкафу.</summary>
  private static ImmutableArray<HeldAction> ActionsOn(ImmutableArray<DeviceConnection> signals, SignalRows signalRows)
  {
    ImmutableArray<HeldAction>.Builder actions = ImmutableArray.CreateBuilder<HeldAction>();
    foreach (DeviceConnection connection in signals)
      foreach (DbAsuSignalAction action in signalRows.ActionsOf(connection.Key))
      {
        SignalAction element = SignalAction.Of(action);
        if (element.Place == SignalActionPlace.Cabinet)
          actions.Add(new HeldAction(action, element));
      }

    return actions.ToImmutable();
  }

  /// <summary>Шкаф каждого устройства по его сигнальным линиям — первый шкаф, в который заведена его линия.</summary>
  private static Dictionary<DeviceKey, int> CabinetsBySignals(ImmutableArray<DeviceConnection> signals,
                                                              ImmutableArray<ImmutableArray<DeviceConnection>> signalsIn)
  {
    // A line present in several cabinets is assigned to the lowest cabinet index.
    Dictionary<SignalKey, int> cabinetOf = new();
    for (int index = 0; index < signalsIn.Length; index++)
      foreach (DeviceConnection connection in signalsIn[index])
        cabinetOf.TryAdd(connection.Key, index);

    Dictionary<DeviceKey, int> bySignals = new();
    // A device maps to the cabinet of its first connection, in signals order, that entered any
    // cabinet. Example: lines A (no cabinet) and B (cabinet 1) give the device cabinet 1.
    foreach (DeviceConnection connection in signals)
      if (cabinetOf.TryGetValue(connection.Key, out int index))
        bySignals.TryAdd(connection.DeviceKey, index);

    return bySignals;
  }

  /// <summary>Устройства боксов без соединений, не вставшие ни в один шкаф.</summary>
  private static ImmutableArray<DeviceKey> WithoutConnections(ImmutableArray<DbAsuNodeInstance> nodes,
                                                              ImmutableArray<ImmutableArray<MountedDevice>> mounted)
  {
    // Only units whose device exists and lacks connections are reported, minus those already
    // mounted. Units with connections that were not mounted are not listed here.
    HashSet<DeviceKey> standing = mounted.SelectMany(devices => devices).Select(device => device.Key).ToHashSet();
    return nodes.SelectMany(node => node.Units()
                                        .Where(unit => node.DeviceOf(unit) is { } device && device.LacksConnections())
                                        .Select(unit => new DeviceKey(node.DbId, unit.UnitId)))
                .Where(device => standing.Contains(device) is false)
                .ToImmutableArray();
  }

  /// <summary>Привязки сигнальных линий к портам по идентификатору устройства шкафа — каждая линия не больше одного раза.</summary>
  private static Dictionary<int, ImmutableArray<PortLink<DeviceConnection>>> LinksByDevice(
    ImmutableArray<DeviceConnection> signals,
    ISet<SignalKey>                  taken,
    ImmutableArray<CabinetRows>      cabinets,
    ImmutableArray<DbAsuSignalLink>  links)
  {
    // For a repeated signal key the first connection is kept.
    Dictionary<SignalKey, DeviceConnection> connectionOf = new();
    foreach (DeviceConnection connection in signals)
      connectionOf.TryAdd(connection.Key, connection);

    // Devices with no links still get an empty array, so later lookups by DbId do not miss.
    Dictionary<int, ImmutableArray<PortLink<DeviceConnection>>.Builder> linksOf = new();
    foreach (DbAsuCabinetDevice device in cabinets.SelectMany(cabinet => cabinet.Devices))
      linksOf.TryAdd(device.DbId, ImmutableArray.CreateBuilder<PortLink<DeviceConnection>>());

    // Tracks keys across all devices, so the first link in links order binds a line and later
    // links for the same key are dropped.
    HashSet<SignalKey> linked = new();
    foreach (DbAsuSignalLink link in links)
    {
      SignalKey key = SignalKey.Of(link);
      // The checks run in order: linked.Add runs before the connection lookup, so a link whose key
      // has no connection still consumes that key.
      if (link.Controller is { } controller
          && linksOf.TryGetValue(controller.DbId, out ImmutableArray<PortLink<DeviceConnection>>.Builder? ofDevice)
          && !taken.Contains(key)
          && linked.Add(key)
          && connectionOf.TryGetValue(key, out DeviceConnection connection))
        ofDevice.Add(new PortLink<DeviceConnection>(connection, link.PortId, link.SortOrder));
    }

    return linksOf.ToDictionary(entry => entry.Key, entry => entry.Value.ToImmutable());
  }

  /// <summary>Модули управления шкафа — устройства верхнего уровня, которые принимает шкаф, вместе с их модулями.</summary>
  private static ImmutableArray<ProjectController> ControllersIn(
    ImmutableArray<DbAsuCabinetDevice> devices,
    LayoutRules<DeviceConnection, DbAsuCabinetDevice> rules,
    MarkingMasks masks) =>
    devices.Where(device => device.HostId == 0 && CabinetKind.Instance.Takes(device.Kind()))
           .Select(controller => new ProjectController(
             rules.Of(controller, controller.CatalogDevice, controller.Kind(),
                      ModulesOf(controller, devices)),
             masks))
           .ToImmutableArray();

  /// <summary>Модули, установленные на модуль управления, по порядку — с портами, на которых они висят.</summary>
  private static ImmutableArray<HungUnit<DbAsuCabinetDevice>> ModulesOf(DbAsuCabinetDevice controller,
                                                                        ImmutableArray<DbAsuCabinetDevice> devices)
  {
    // Only direct children are returned. A device must name this controller as host, and its kind
    // must be accepted by the controller's kind. HostPortId records the port each module hangs on.
    CabinetDeviceKind modules = controller.Kind();
    return devices.Where(device => device.HostId == controller.DbId && modules.Takes(device.Kind()))
                  .Select(module => new HungUnit<DbAsuCabinetDevice>(module, module.CatalogDevice,
                                                                     module.HostPortId))
                  .ToImmutableArray();
  }
}
