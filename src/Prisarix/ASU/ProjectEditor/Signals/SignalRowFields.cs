using System;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// Поля строки сигнала, берущиеся из проекта:
/// <see cref="TextOf"/> и <see cref="SetText"/> — текст сигнала,
/// <see cref="Actions"/> — действия строки; см. <see cref="SignalRowFactory.None"/>.
public sealed record SignalRowFields(
    Func<DeviceConnection, AsuSignalText> TextOf,
    Action<DeviceConnection, AsuSignalText> SetText,
    SignalActionFields Actions)
{
    /// TextOf — пустой текст; SetText — ничего не делает; Actions — <see cref="SignalActionFields.None"/>.
    public static SignalRowFields None { get; } =
        new((_) => AsuSignalText.Empty, (_, _) => { }, SignalActionFields.None);
}
