/*
 * Relays DisplaySettingsChanged from several LpmSettings as a single event with itself as sender,
 * so a listener subscribes once for the whole set.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils;
using System;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public sealed class MultiLpmSettings
{
    public MultiLpmSettings(ConstantList<LpmSettings> allSettings)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(allSettings.IsValid, nameof(allSettings));

        if (allSettings.Count == 0)
        {
            throw new ArgumentException("at least one settings instance required", nameof(allSettings));
        }

        foreach (var settings in allSettings)
        {
            // Null entries are skipped, not rejected.
            if (settings is not null)
            {
                settings.DisplaySettingsChanged += OnInnerDisplaySettingsChanged;
            }
        }
    }

    public event EventHandler? DisplaySettingsChanged;

    private void OnInnerDisplaySettingsChanged(object? sender, EventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e);

        DisplaySettingsChanged?.Invoke(this, e);
    }
}
