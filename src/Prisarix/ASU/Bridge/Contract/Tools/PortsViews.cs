using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Порт оборудования; SignalTypes — совместимые ТКО (даже для пассивных).</summary>
public sealed record PortView(int Number, string Name, string Type, ImmutableArray<string> SignalTypes);

/// <summary>Сигнал, размещённый на порту. Marking — реальный маркинг из модели; UI/планировщик не выдумывают имена.</summary>
public sealed record PlacedSignalView(string Tag, string Device, string Port, string Marking);
