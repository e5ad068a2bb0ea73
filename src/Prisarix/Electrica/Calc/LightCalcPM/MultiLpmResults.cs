/*
 * Summarizes several point-method inputs as read-only property-grid figures: the highest maximum
 * and lowest minimum illuminance across them, and the summed luminaire count. Each getter
 * recomputes from every input's ActiveData on each read, so the figures follow later changes to
 * the inputs. The constructor demands an initialized, non-empty list, so every loop below runs at
 * least once.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public sealed class MultiLpmResults
{
    private readonly ConstantList<LpmInputData> _inputs;

    public MultiLpmResults(ConstantList<LpmInputData> inputs)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(inputs.IsValid, nameof(inputs));

        // An empty list is rejected; otherwise EMaxAll and EMinAll would return their seed values.
        if (inputs.Count == 0)
        {
            throw new ArgumentException("at least one input required", nameof(inputs));
        }

        _inputs = inputs;
    }

    [Property(Text = WireCommonLocalizationDictionary.РЕЗУЛЬТАТЫ_РАСЧЕТА, ReadOnly = true, Category = WireCommonLocalizationDictionary.ИТОГИ)]
    [PropertyOrder(440)]
    [UsedImplicitly]
    public double EMaxAll
    {
        get
        {
            // Seeded with the smallest double so the first input's value replaces it; for maxima
            // 300 and 450 the result is 450.
            var value = double.MinValue;

            foreach (var item in _inputs)
            {
                var itemValue = item.ActiveData.EMaxProp;
                if (itemValue > value)
                {
                    value = itemValue;
                }
            }

            return value;
        }
    }

    [Property(Text = WireCommonLocalizationDictionary.МИНИМАЛЬНАЯ_ОСВЕЩЕННОСТЬ, ReadOnly = true, Category = WireCommonLocalizationDictionary.ИТОГИ)]
    [PropertyOrder(450)]
    [UsedImplicitly]
    public double EMinAll
    {
        get
        {
            // Mirror of EMaxAll: minima 120 and 80 give 80.
            var value = double.MaxValue;

            foreach (var item in _inputs)
            {
                var itemValue = item.ActiveData.EMinProp;
                if (itemValue < value)
                {
                    value = itemValue;
                }
            }

            return value;
        }
    }

    [Property(Text = WireCommonLocalizationDictionary.ОБЩЕЕ_КОЛИЧЕСТВО_СВЕТИЛЬНИКОВ, ReadOnly = true, Category = WireCommonLocalizationDictionary.ИТОГИ)]
    [PropertyOrder(470)]
    [UsedImplicitly]
    public int TotalLightingsCount
    {
        get
        {
            // Counts are summed per input, so 4 and 6 luminaires give 10.
            var totalCount = 0;
            foreach (var input in _inputs)
            {
                totalCount += input.ActiveData.LightningsCount;
            }

            return totalCount;
        }
    }
}
