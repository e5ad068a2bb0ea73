/*
 * Supplies a sorted list of distinct, non-blank titles from EnvLightLookCategoryEnum as the value
 * choices.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.BuildingModel.Environment;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.ESN.Enums;

public sealed class EnvironmentLightLookCategoryConverter : ValueListConverterNonExclusive<object, string>
{
    protected override List<string> GetValues(object obj)
    {
        // The HashSet removes duplicate titles, so two members sharing a title appear once; blank
        // and whitespace titles are then dropped.
        var result = new HashSet<string>(EnumManager.GetEnumManager(typeof(EnvLightLookCategoryEnum))
                .Values.Select(v => v.Title))
            .Where(v => !string.IsNullOrWhiteSpace(v)).ToList();
        result.InsertionSort();
        return result;
    }
}
