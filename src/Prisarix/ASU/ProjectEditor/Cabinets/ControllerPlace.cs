using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Шкаф, в который сгодится взять <see cref="DbAsuNodeInstance">узлы</see> и <see cref="DbAsuCabinetDevice">устройства</see>
/// (платы контроллеров), при условии, что они ещё не в нём. Подаётся, как одна из целей при размещении узлов,
/// перемещении устройств, установленных в шкафы, и перемещении устройств между шкафами.
/// </summary>
public sealed class ControllerPlace
{
    /// <summary>
    /// Модель проекта, чьё состояние измеряет взятие.
    /// </summary>
    private readonly AsuProjectModel _model;

    /// <summary>
    /// Шкаф, в который идёт взятие.
    /// </summary>
    private readonly DbAsuCabinet? _cabinet;

    /// <summary>
    /// Создание шкафа, подаваемого на взятие.
    /// </summary>
    /// <param name="model">Модель проекта, чьё состояние измеряет взятие.</param>
    /// <param name="cabinet">Шкаф, в который идёт взятие. Может не указываться, тогда взятия не будет.</param>
    /// <param name="title">Представление шкафа.</param>
    /// <param name="image">Изображение шкафа.</param>
    internal ControllerPlace(AsuProjectModel model, DbAsuCabinet? cabinet, string title, Enum image)
    {
        // The cabinet alone may be null; model, title and image are required.
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(title);
        Guard.ThrowIf.Argument.IsNull(image);
        _model = model;
        _cabinet = cabinet;
        Title = title;
        Image = image;
    }

    /// <summary>
    /// Представление шкафа.
    /// </summary>
    public string Title { get; }

    /// <summary>
    /// Изображение шкафа.
    /// </summary>
    public Enum Image { get; }

    /// <summary>
    /// Проверка, сгодится ли этот шкаф для взятия <paramref name="node"/>.
    /// </summary>
    /// <param name="node"><see cref="DbAsuNodeInstance">Узел</see>, размещение которого проверяется.</param>
    /// <returns>Можно ли взять переданный узел.</returns>
    internal bool Takes(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // Compares database ids, so a node held by no cabinet (null) is taken by any real cabinet,
        // and with no cabinet given it is taken only if it is held somewhere, which moves it out.
        return _model.Cabinets.Holding(node)?.DbId != _cabinet?.DbId;
    }

    /// <summary>
    /// Проверка, сгодится ли этот шкаф для взятия <paramref name="device"/>.
    /// </summary>
    /// <param name="device"><see cref="DbAsuCabinetDevice">Устройство</see>, перемещение которого проверяется.</param>
    /// <returns>Можно ли взять переданное устройство.</returns>
    internal bool Takes(DbAsuCabinetDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        // Without a cabinet nothing can be moved, so devices are never taken in that case.
        return _cabinet is not null && _model.CabinetDevices.CanMoveDevice(device, _cabinet);
    }

    /// <summary>
    /// Проверка, сгодится ли этот шкаф для взятия <paramref name="device"/>, установленного в шкаф.
    /// </summary>
    /// <param name="device"><see cref="DbAsuNodeInstance">Устройство</see>, перемещение которого проверяется.</param>
    /// <returns>Можно ли взять переданный устройство.</returns>
    internal bool TakesMounted(DbAsuNodeInstance device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        // The mounted device is looked up by its node id together with its own unit id; a device
        // not mounted anywhere yields null and is therefore taken by any cabinet.
        return _cabinet is not null && _model.Cabinets.Layout().MountedIn(new DeviceKey(device.DbId, device.OwnUnit.UnitId))?.Cabinet.DbId != _cabinet.DbId;
    }

    /// <summary>
    /// Попытка взятия <paramref name="nodes">узлов</paramref>, <paramref name="devices">устройств</paramref> и <paramref name="mounted">устройств, установленных в шкафы</paramref> в этот шкаф
    /// в объемлющей транзакции измерений проекта.
    /// </summary>
    /// <param name="nodes">Переносимые <see cref="DbAsuNodeInstance">узлы</see>. Берутся только узлы, ещё не находящиеся в этом шкафу.</param>
    /// <param name="devices">Переносимые <see cref="DbAsuCabinetDevice">устройства</see>. Берутся только устройства, ещё не находящиеся в этом шкафу.</param>
    /// <param name="mounted">Переносимые <see cref="DbAsuNodeInstance">устройства, установленные в шкафы</see>. Берутся только устройства, ещё не установленные в этот шкаф.</param>
    /// <returns>Удалось ли взять все устройства в шкаф. По завершении транзакции все устройства отменят свои изменения, если их взятие не удалось.</returns>
    internal bool Take(ImmutableArray<DbAsuNodeInstance> nodes, ImmutableArray<DbAsuCabinetDevice> devices, ImmutableArray<DbAsuNodeInstance> mounted)
    {
        // Duplicates are dropped by database id before filtering, so a node selected twice is
        // placed only once; nodes already held by this cabinet are skipped by Takes.
        var movingNodes = nodes.DistinctBy(node => node.DbId).Where(Takes).ToImmutableArray();
        var movingDevices = devices.DistinctBy(device => device.DbId).Where(Takes).ToImmutableArray();
        var movingMounted = mounted.DistinctBy(device => device.DbId).Where(TakesMounted).ToImmutableArray();
        // An empty selection after filtering returns false without opening a transaction. Inside
        // the attempt the steps run in order: nodes, then devices, then mounted devices; All stops
        // at the first failure, so later items are not tried and the attempt reports failure.
        return (!movingNodes.IsEmpty || !movingDevices.IsEmpty || !movingMounted.IsEmpty) && _model.Attempt(() => movingNodes.All(node => _model.Cabinets.Place(node, _cabinet))
            && movingDevices.All(Move) && movingMounted.All(device => _model.Cabinets.Mount(device, _cabinet)));
    }

    /// <summary>
    /// Попытка передачи <paramref name="device">устройства в этот шкаф</paramref> в объемлющей транзакции измерений проекта.
    /// </summary>
    /// <param name="device"><see cref="DbAsuCabinetDevice">Устройство</see>, передаваемое в этот шкаф.</param>
    /// <returns>Удалось ли передать устройства в этот шкаф. По завершении транзакции все устройства отменят свои изменения, если их передача не удалась.</returns>
    private bool Move(DbAsuCabinetDevice device)
        => _cabinet is not null && _model.CabinetDevices.MoveDevice(device, _cabinet);
}
