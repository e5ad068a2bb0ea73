using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Выход <see cref="AsuToolKeys.GetExtraEquipment"/>.
/// </summary>
/// <param name="Document">Сводная таблица: позиция, число шкафов, код, количество.</param>
/// <param name="Items">Та же выборка — каждый элемент <see cref="ExtraEquipmentView"/>.</param>
public sealed record GetExtraEquipmentResult(
    string Document,
    ImmutableArray<ExtraEquipmentView> Items);
