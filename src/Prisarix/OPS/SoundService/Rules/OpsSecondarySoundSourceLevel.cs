using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.SoundService.Rules;

/// <summary>
/// Правила уровня звука, создаваемого замещающими громкоговорителями.
/// </summary>
public static class OpsSecondarySoundSourceLevel
{
    /// <summary>
    /// Выбирает основные источники, применимые к контуру.
    /// </summary>
    public static ImmutableArray<IOpsNotifier> SelectAcceptedPrimaries(
        IReadOnlyList<IOpsNotifier> primaries,
        OpsAcousticMode? mode)
    {
        Guard.ThrowIf.Argument.IsNull(primaries);

        // Capacity is the full input count because at most every primary is kept.
        var result = ImmutableArray.CreateBuilder<IOpsNotifier>(
            primaries.Count);

        foreach (var primary in primaries)
        {
            // A null mode keeps every primary; input order is preserved in the result.
            if (mode is null || mode.Accepts(primary))
            {
                result.Add(primary);
            }
        }

        return result.ToImmutable();
    }

    /// <summary>
    /// Возвращает уровень, рассчитанный для отдельного замещающего
    /// громкоговорителя. Результат округляется до сотых и не бывает отрицательным.
    /// </summary>
    public static double GetEmittedLevel(
        double? primaryLevel,
        double manualLevel,
        double fadingDb)
    {
        // The primary's level wins whenever it is present; the manual level is used only when it
        // is null.
        var rawLevel = primaryLevel ?? manualLevel;
        // Rounding happens before clamping. Example: 80.456 - 6 gives 74.46; 5 - 8 gives -3, which
        // is returned as 0.
        var emittedLevel = Math.Round(rawLevel - fadingDb, 2);

        return emittedLevel < 0
            ? 0
            : emittedLevel;
    }
}
