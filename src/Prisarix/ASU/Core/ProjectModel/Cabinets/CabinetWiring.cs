using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>
/// Подключение сигналов в контроллеры и выключение из них. Подбор портов — <see cref="DropPlan{S, H}"/>
/// компоновки; здесь — строки связи сигналов с портами и их порядок в порту. Предпросмотр и
/// подключение разбирают один план по одной компоновке (<see cref="CabinetLayoutCache"/>), так что
/// их итоги не расходятся.
/// </summary>
public sealed class CabinetWiring
{
    private readonly IProjectStore _store;
    private readonly ProjectTreeCache _tree;
    private readonly CabinetLayoutCache _layouts;

    internal CabinetWiring(
        IProjectStore store,
        ProjectTreeCache tree,
        CabinetLayoutCache layouts)
    {
        ThrowIf.Argument.IsNull(store);
        ThrowIf.Argument.IsNull(tree);
        ThrowIf.Argument.IsNull(layouts);
        _store = store;
        _tree = tree;
        _layouts = layouts;
    }

    /// <summary>Подключает сигналы в устройство шкафа, целясь в указанный порт.</summary>
    /// <remarks>
    /// Сигналы с шаблоном не подключаются. Если устройство не стоит ни в одном шкафу компоновки,
    /// ни один сигнал не подключается. Уже имеющиеся строки связи переносятся на новый порт,
    /// для остальных сигналов добавляются новые.
    /// </remarks>
    /// <returns>Подключённые и неподключённые сигналы.</returns>
    public SignalTransfer Connect(
        ImmutableArray<DeviceConnection> signals,
        DbAsuCabinetDevice device,
        int portId = 0)
    {
        ThrowIf.Argument.IsNull(device);
        return Connect(signals, device, DropAim.OnPort(portId));
    }

    /// <summary>Подключает сигналы в устройство шкафа по указанной цели.</summary>
    public SignalTransfer Connect(
        ImmutableArray<DeviceConnection> signals,
        DbAsuCabinetDevice device,
        DropAim aim)
    {
        ThrowIf.Argument.IsNull(device);
        var tree = _tree.Current;
        var plan = PlanConnect(tree, signals, device, aim);
        var linkOf = LinksByKey(tree);
        // Orders are gathered from links that already have a controller, so each new link on a
        // port gets the next sort order after those already on that port.
        var orders = new PortOrders(tree.SignalLinks
            .Where(link => link.Controller is not null)
            .Select(link => (device: link.Controller!.DbId, link.PortId, link.SortOrder)));
        // Orders are handed out in the plan's move order, so signals placed on one port keep the
        // plan's sequence.
        foreach (var move in plan.Moves)
        {
            // The links lookup is built once, before any writes; new rows added during this loop
            // are absent from it, which relies on the plan moving each signal key at most once.
            PutOnPort(move.Signal, move.Host, move.PortId,
                orders.Next(move.Host.DbId, move.PortId), linkOf);
        }

        return TransferOf(plan);
    }

    /// <summary>Заранее считает, сколько подключится, без записи в проект — чтобы сообщить до записи.</summary>
    public SignalTransfer PreviewConnect(
        ImmutableArray<DeviceConnection> signals,
        DbAsuCabinetDevice device,
        int portId = 0)
    {
        ThrowIf.Argument.IsNull(device);
        return PreviewConnect(signals, device, DropAim.OnPort(portId));
    }

    /// <summary>Заранее считает, сколько подключится по указанной цели, без записи в проект.</summary>
    public SignalTransfer PreviewConnect(
        ImmutableArray<DeviceConnection> signals,
        DbAsuCabinetDevice device,
        DropAim aim)
    {
        ThrowIf.Argument.IsNull(device);
        // It uses the same planning path as Connect on the current tree, so the preview matches
        // what Connect would do on that same tree.
        return TransferOf(PlanConnect(_tree.Current, signals, device, aim));
    }

    /// <summary>Выключает сигналы из контроллеров шкафов: снимает их строки связи.</summary>
    /// <returns>Число снятых строк связи.</returns>
    public int Disconnect(ImmutableArray<DeviceConnection> signals)
    {
        var removed = 0;
        foreach (var link in LinksToReturn(_tree.Current, signals))
        {
            // Only links the store reports as removed are counted, so the result can be lower than
            // the preview.
            if (_store.Remove(link))
            {
                removed++;
            }
        }

        return removed;
    }

    /// <summary>Заранее считает, сколько снимется, без записи в проект — чтобы сообщить до записи.</summary>
    public int PreviewDisconnect(ImmutableArray<DeviceConnection> signals)
        => LinksToReturn(_tree.Current, signals).Length;

    private DropPlan<DeviceConnection, DbAsuCabinetDevice> PlanConnect(
        ProjectTree tree,
        ImmutableArray<DeviceConnection> signals,
        DbAsuCabinetDevice device,
        DropAim aim)
    {
        // Signals that have a template holder are dropped before planning, so they are never
        // connected and never count in the plan's overflow or unfit results.
        var candidates = signals.Where(signal => signal.TemplateHolder is null).ToImmutableArray();
        // If the device stands in no cabinet of the layout, the fallback plan places nothing and
        // every candidate is reported as unplaced.
        return _layouts.Of(tree).Holding(device)?.Layout.PlanDrop(
            candidates,
            device,
            aim,
            signal => signal.Key)
            ?? DropPlan<DeviceConnection, DbAsuCabinetDevice>.Nowhere(candidates, signal => signal.Key);
    }

    private static SignalTransfer TransferOf(DropPlan<DeviceConnection , DbAsuCabinetDevice> plan)
        => new(
            plan.Moves.Length,
            plan.Overflow,
            plan.Unfit);

    private ImmutableArray<DbAsuSignalLink> LinksToReturn(
        ProjectTree tree,
        ImmutableArray<DeviceConnection> signals)
    {
        var linkOf = LinksByKey(tree);
        // Only signals that a project controller in the layout already holds are eligible, so
        // signals that are not connected produce no removals.
        var keys = _layouts.Of(tree).Cabinets
            .SelectMany(cabinet => cabinet.ProjectControllers)
            .SelectMany(controller => controller.Signals)
            .Select(signal => signal.Key)
            .ToHashSet();

        var result = ImmutableArray.CreateBuilder<DbAsuSignalLink>();
        // Duplicate keys in the input are collapsed, so a signal's link is never counted or
        // removed twice.
        foreach (var key in signals.Select(signal => signal.Key).Where(keys.Contains).Distinct())
        {
            if (linkOf.TryGetValue(key, out var link))
            {
                result.Add(link);
            }
        }

        return result.ToImmutable();
    }

    private void PutOnPort(
        DeviceConnection signal,
        DbAsuCabinetDevice device,
        int portId,
        int sortOrder,
        ConstantDictionary<SignalKey, DbAsuSignalLink> linkOf)
    {
        // An existing link is moved instead of duplicated, keeping at most one link per signal
        // key.
        if (linkOf.TryGetValue(signal.Key, out var link))
        {
            link.Controller = device;
            link.PortId = portId;
            link.SortOrder = sortOrder;
            _store.Save(link);
            return;
        }

        _store.Add<DbAsuSignalLink>(row =>
        {
            row.Node = signal.Node;
            row.UnitId = signal.Unit.UnitId;
            row.TrainId = signal.Connection.TrainId;
            row.Controller = device;
            row.PortId = portId;
            row.SortOrder = sortOrder;
        });
    }

    private static ConstantDictionary<SignalKey, DbAsuSignalLink> LinksByKey(ProjectTree tree)
    {
        var builder = ConstantDictionary.CreateBuilder<SignalKey, DbAsuSignalLink>();
        foreach (var link in tree.SignalLinks)
        {
            // TryAdd keeps the first link for a key; any later link with the same key is ignored.
            builder.TryAdd(SignalKey.Of(link), link);
        }

        return builder.MoveToConstant();
    }
}
