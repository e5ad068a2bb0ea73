using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// Собирает строку сигнала (<see cref="SignalRow"/>) из соединения проекта:
/// <see cref="SignalControllers"/> — контроллер, порт и маркировка, а
/// <see cref="SignalRowFields"/> — текст сигнала и действия строки.
public sealed class SignalRowFactory
{
    private readonly SignalRowFields _fields;
    private readonly Func<RowCable, CableFields> _cableFieldsOf;

    public SignalRowFactory(
        SignalControllers controllers,
        SignalRowFields fields,
        Func<RowCable, CableFields> cableFieldsOf)
    {
        Guard.ThrowIf.Argument.IsNull(controllers);
        Guard.ThrowIf.Argument.IsNull(fields);
        Guard.ThrowIf.Argument.IsNull(cableFieldsOf);
        Controllers = controllers;
        _fields = fields;
        _cableFieldsOf = cableFieldsOf;
    }

    /// Имена, порты и маркировка контроллеров при сборке строк.
    public SignalControllers Controllers { get; }

    /// Строки по соединениям в порядке переданного списка.
    public List<SignalRow> RowsOf(ImmutableArray<DeviceConnection> connections)
    {
        // Rows come out in the same order and count as the connections; an empty array gives an
        // empty list.
        return [.. connections.Select(RowOf)];
    }

    /// Строка сигнала соединения — действия <see cref="ActionFieldOf"/>, бирка
    /// из контроллеров, кабель <see cref="SignalControllers.OwnLineOf"/>; у отдельного узла текст правится
    /// через <see cref="SignalRow.NameBy"/>. Ключ — <see cref="SignalRowKeys.Of"/>.
    public SignalRow RowOf(DeviceConnection connection)
    {
        // The text is read once and shared, so the row shows the value at build time; later edits
        // go through NameBy.
        var text = _fields.TextOf(connection);
        var row = new SignalRow
        {
            Tag = Controllers.TagOf(connection),
            Text = text,
            Node = connection.Node.InstanceName,
            Position = connection.Unit.Position,
            Device = connection.Device.DbName,
            Connection = connection.Connection.TrainName ?? string.Empty,
            ConnectionType = connection.Connection.ConnectionType().DisplayTitle(),
            Controller = Controllers.TitleOf(connection),
            Port = Controllers.PortOf(connection),
            Marking = Controllers.MarkingOf(connection),
            Key = SignalRowKeys.Of(connection)
        };
        // Only standalone nodes get a rename handler, so on other nodes the signal text cannot be
        // edited from the row.
        if (connection.Node.IsStandalone)
            row.NameBy(signalText => _fields.SetText(connection, signalText));
        // The actions receive the same tag as the row's Tag, because both come from
        // Controllers.TagOf.
        row.ActionsBy(ActionFieldOf(connection));
        // The cable span key is built from the connection key, so the cable fields of a row follow
        // the signal rather than the row's position.
        row.CableBy(_cableFieldsOf(new RowCable(
            Controllers.OwnLineOf(connection),
            CableSpanKey.OfSignal(connection.Key))));
        return row;
    }

    /// <summary>
    /// Действия сигнала из <see cref="SignalRowFields.Actions"/> с биркой
    /// <see cref="SignalControllers.TagOf"/>.
    /// </summary>
    public SignalActionField ActionFieldOf(DeviceConnection signal)
    {
        return _fields.Actions.Of(signal, Controllers.TagOf(signal));
    }

    /// Поля кабеля строки сигнала.
    public CableFields CableFieldsOf(RowCable row)
    {
        // The same delegate used by RowOf, so cable fields built outside a row match those built
        // inside it.
        return _cableFieldsOf(row);
    }

    /// Пустая фабрика строк сигнала — пустые поля и контроллеры, поля кабеля не строятся.
    public static SignalRowFactory None { get; } =
        new(SignalControllers.None, SignalRowFields.None, _ => null);
}
