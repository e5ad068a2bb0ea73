/*
 * Stores last-used pipe routing options as a singleton list of items, created lazily. Each item
 * holds the trace tube count, twin-tube layout, tube spacing, schema visualization and per-thread
 * configuration ids. An item's text and tooltip are built from configuration names, looked up by
 * id through the water system configuration service. The twin-tube settings are added to that text
 * only when the trace tube count is not one. Thread entries compare equal by configuration id
 * alone.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes;
using System;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

public sealed class LastUsedPipeOptions : LastUsedOptions<LastUsedPipeOptionsItem>
{
    private static LastUsedPipeOptions _instance;

    public static LastUsedPipeOptions Instance
    {
        get
        {
            // Created on first access and reused afterwards.
            return _instance ?? (_instance = new LastUsedPipeOptions());
        }
    }
}

public sealed class LastUsedPipeOptionsItem : LastSelectedMenuItem
{
    public TbTraceTubeCount TraceTubeCount { get; set; }
    public TbLayoutForTwinTubeSystem TwinTubeLayout { get; set; }
    public double DistanceBetweenTubes { get; set; }
    public TbSchemaVisualization SchemaVisualization { get; set; }

    public List<LastUsedThreadOptionsItem> ThreadsOptions { get; } = new();

    public override string ToString()
    {
        // With threads named A and B this builds "A / B / ", and TrimEnd then strips the trailing
        // separator to give "A / B".
        var result = ThreadsOptions.Aggregate(string.Empty, (current, threadOption) => current + $"{threadOption} / ");

        result = result.TrimEnd('/', ' ');

        // Layout, spacing and visualization are added only when the trace tube count is not one,
        // so single-tube items leave them out.
        if (TraceTubeCount != TbTraceTubeCount.One)
        {
            result += $" / {TwinTubeLayout.GetStringValue()} / {string.Format(PlatformLocalizationDictionary.DistanceBetweenTubes.GetLocalizedString(), DistanceBetweenTubes)} / {SchemaVisualization.GetStringValue()}";
        }

        return result;
    }

    protected override string GetToolTip()
    {
        return ToString();
    }
}

public class LastUsedThreadOptionsItem
{
    public int ConfigurationId { get; set; }

    public override bool Equals(object obj)
    {
        var item = obj as LastUsedThreadOptionsItem;

        // Only the id is compared, matching GetHashCode, so two entries with the same id count as
        // equal.
        return item != null && ConfigurationId == item.ConfigurationId;
    }

    public override int GetHashCode()
    {
        return ConfigurationId.GetHashCode();
    }

    public override string ToString()
    {
        // Resolved on every call, so the text shows the current name; an unknown id yields an
        // empty string.
        var configuration = CwPlatform.ResolveNotNull<IWaterSystemConfigurationService>().GetConfiguration(ConfigurationId);

        if (configuration == null)
        {
            return string.Empty;
        }

        return configuration.Name;
    }
}
