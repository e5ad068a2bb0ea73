using System;
using System.Collections.Generic;
using Prisarix.Piping.Common.Pipes;

namespace Prisarix.Piping.Common.WaterSystems;

/// <summary>
/// What decides a pipe's tube configuration: its system, its catalogue pipe, its insulation and the
/// insulation's thickness. Pipes with equal keys share one configuration (and one layer); compare keys with
/// <see cref="ConfigurationSettingKeyComparer"/>.
/// </summary>
public sealed class ConfigurationSettingKey
{
    /// <summary>Thicknesses closer than this count as equal, mm.</summary>
    private const double ThicknessTolerance = 1e-05;

    /// <summary>Compares keys field by field, thicknesses within a hundred-thousandth of a millimetre.</summary>
    public static IEqualityComparer<ConfigurationSettingKey> ConfigurationSettingKeyComparer { get; } = new KeyComparer();

    /// <summary>The key of a pipe thread.</summary>
    public ConfigurationSettingKey(ITbTraceThread thread)
        : this(thread?.SystemId ?? throw new ArgumentNullException(nameof(thread)), thread.DbId, thread.InsulationId, thread.InsulationThickness)
    {
    }

    /// <summary>The key of a part of a vertical pipe.</summary>
    public ConfigurationSettingKey(TbVerticalPipePart pipePart)
        : this(pipePart?.SystemId ?? throw new ArgumentNullException(nameof(pipePart)), pipePart.DbId, pipePart.InsulationId, pipePart.InsulationThickness)
    {
    }

    /// <summary>The key of a stored tube configuration.</summary>
    public ConfigurationSettingKey(IWaterTubeConfiguration configuration)
        : this(configuration?.SystemId ?? throw new ArgumentNullException(nameof(configuration)), configuration.DbId, configuration.InsulationDbId, configuration.InsulationThickness)
    {
    }

    private ConfigurationSettingKey(int systemId, int dbId, int insulationId, double insulationThickness)
    {
        SystemId = systemId;
        DbId = dbId;
        InsulationId = insulationId;
        InsulationThickness = insulationThickness;
    }

    /// <summary>The id of the water system.</summary>
    public int SystemId { get; }

    /// <summary>The id of the catalogue pipe.</summary>
    public int DbId { get; }

    /// <summary>The id of the catalogue insulation.</summary>
    public int InsulationId { get; }

    /// <summary>The insulation's thickness, mm.</summary>
    public double InsulationThickness { get; }

    private sealed class KeyComparer : IEqualityComparer<ConfigurationSettingKey>
    {
        public bool Equals(ConfigurationSettingKey x, ConfigurationSettingKey y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x is null || y is null)
                return false;

            return x.SystemId == y.SystemId
                   && x.DbId == y.DbId
                   && x.InsulationId == y.InsulationId
                   && Math.Abs(x.InsulationThickness - y.InsulationThickness) < ThicknessTolerance;
        }

        // The thickness is left out of the hash, since thicknesses equal within the tolerance may differ
        // in their bits.
        public int GetHashCode(ConfigurationSettingKey key) =>
            key is null ? 0 : HashCode.Combine(key.SystemId, key.DbId, key.InsulationId);
    }
}
