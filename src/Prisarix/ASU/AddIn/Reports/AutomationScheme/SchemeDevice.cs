using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Представляет описание устройства схемы автоматизации.
/// </summary>
/// <param name="Key">
/// Ключ устройства.
/// </param>
/// <param name="Position">
/// Позиционное обозначение.
/// </param>
/// <param name="Name">
/// Наименование.
/// </param>
/// <param name="InCabinet">
/// Устройство размещёно в шкафу.
/// </param>
/// <param name="SignType">
/// Специальный тип устройства.
/// </param>
/// <param name="Signals">
/// Подключённые к устройству сигналы.
/// </param>
public sealed record SchemeDevice(SchemeDeviceKey Key, String Position, String Name, Boolean InCabinet, Int32? SignType, ImmutableArray<SchemeSignal> Signals);
