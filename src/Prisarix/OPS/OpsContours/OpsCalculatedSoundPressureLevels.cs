/*
 * Holds one minimum/maximum sound pressure range per calculated frequency, each kept in the array
 * slot at that frequency's position in SoundFrequencies.All.
 */
using System;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.OpsContours;

public sealed class OpsCalculatedSoundPressureLevels
{
    private readonly SoundPressureLevelRange[] _ranges = new SoundPressureLevelRange[SoundFrequencies.All.Length];

    public SoundPressureLevelRange Get(SoundFrequency frequency) =>
        _ranges[IndexOf(frequency)];

    public void Set(SoundFrequency frequency, SoundPressureLevelRange range)
    {
        _ranges[IndexOf(frequency)] = range;
    }

    public void SetMinimum(SoundFrequency frequency, double minimum)
    {
        var index = IndexOf(frequency);
        // Replaces the slot with a copy that changes only Minimum, so a Maximum set earlier is
        // kept.
        _ranges[index] = _ranges[index] with { Minimum = minimum };
    }

    public void SetMaximum(SoundFrequency frequency, double maximum)
    {
        var index = IndexOf(frequency);
        _ranges[index] = _ranges[index] with { Maximum = maximum };
    }

    private static int IndexOf(SoundFrequency frequency)
    {
        var index = SoundFrequencies.All.IndexOf(frequency);
        // Frequencies outside SoundFrequencies.All have no slot and are rejected here instead of
        // indexing at -1.
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException(
                nameof(frequency),
                frequency,
                "Not a calculated frequency");
        }

        return index;
    }
}
