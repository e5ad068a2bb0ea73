/*
 * Builds the rows of the input/output signal list. Of fills every column from a device connection,
 * reading tag masks and signal texts from the project model and channel data from the connection's
 * port kind. Free makes a row whose only non-empty column is Connection, holding the given use
 * text. None is one shared Free row with an empty use.
 */
using Guard;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.AddIn.Reports.SignalList;

/// <summary>Сигнал строки перечня входных и выходных сигналов.</summary>
public sealed record SignalListSignal(
    string Tag,
    AsuSignalText Text,
    string Device,
    string Connection,
    string FieldChannelType,
    string FieldSignalType,
    string StaticCharacteristic,
    DeviceConnection? Source)
{
    /// <summary>Пустой сигнал — свободная строка без привязки к устройству.</summary>
    public static SignalListSignal None { get; } = Free(string.Empty);

    /// <summary>Сигнал устройства.</summary>
    /// <param name="signal">Устройство с подключением.</param>
    /// <param name="model">Модель проекта.</param>
    public static SignalListSignal Of(DeviceConnection signal, AsuProjectModel model)
    {
        ThrowIf.Argument.IsNull(model, nameof(model));

        // One port kind, derived from the connection type, supplies both the field channel
        // designation and the field signal type text.
        PortKind kind = PortKind.Of(signal.Connection.ConnectionType());

        // A connection without a train name gets an empty Connection column rather than null.
        return new(
            Tag: signal.TagBy(model.Marking.Masks),
            Text: model.SignalTexts.TextOf(signal),
            Device: signal.Device.DbName,
            Connection: signal.Connection.TrainName ?? string.Empty,
            FieldChannelType: kind.Designation,
            FieldSignalType: kind.SignalTypeText,
            StaticCharacteristic: signal.Device.TemperatureCharacteristic(),
            Source: signal);
    }

    /// <summary>Свободная строка.</summary>
    /// <param name="use">Назначение строки.</param>
    public static SignalListSignal Free(string use)
    {
        ThrowIf.Argument.IsNull(use, nameof(use));

        // Source is null here, so a free row carries no device connection.
        return new(string.Empty, AsuSignalText.Empty, string.Empty, use, string.Empty, string.Empty, string.Empty, null);
    }
}
