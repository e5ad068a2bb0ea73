using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Итог возврата сигналов в проект: число перенесённых сигналов, лишние
/// и неподходящие сигналы.
/// </summary>
public sealed class SignalTransfer(
    int moved,
    ImmutableArray<DeviceConnection> overflow,
    ImmutableArray<DeviceConnection> unfit)
{
    public int Moved { get; } = moved;

    /// <summary>
    /// Сигналы сверх числа мест — лишние.
    /// </summary>
    public ImmutableArray<DeviceConnection> Overflow { get; } = overflow;

    /// <summary>
    /// Неподходящие сигналы — остаются вовне.
    /// </summary>
    public ImmutableArray<DeviceConnection> Unfit { get; } = unfit;

    /// <summary>
    /// Unfit signals do not count here: a transfer where every signal was unfit has Moved 0 and no
    /// overflow, and so counts as empty.
    /// </summary>
    public bool IsEmpty => Moved == 0 && Overflow.IsEmpty;

    /// <summary>
    /// Возврат без лишних и неподходящих сигналов.
    /// </summary>
    public static SignalTransfer Returned(int count) => new(
        count, ImmutableArray<DeviceConnection>.Empty, ImmutableArray<DeviceConnection>.Empty);
}
