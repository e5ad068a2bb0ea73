/*
 * Default attribute values for main stamp blocks, keyed by block names from StampBlockNames. Each
 * entry pairs an attribute tag with its default text.
 */
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.Acad.Frame;

/// <summary>
/// Значения атрибутов штампа по умоляанию
/// </summary>
public static class StampAttributesDefaultValues
{
    /// <summary>
    /// MainStampSmallForm6 has no entry, so a lookup by that name finds nothing. The middle form
    /// puts on &lt;Work4&gt; the text that the big form puts on &lt;Work5&gt;.
    /// </summary>
    public static readonly IReadOnlyDictionary<string, IReadOnlyList<StampAttributeDefaultValue>> ByMainStamp = new Dictionary<string, IReadOnlyList<StampAttributeDefaultValue>>
    {
        [StampBlockNames.MainStampBigForm3] = new[]
        {
            new StampAttributeDefaultValue("<Work1>", "Разраб."),
            new StampAttributeDefaultValue("<Work2>", "Пров."),
            new StampAttributeDefaultValue("<Work3>", "Т. контр."),
            new StampAttributeDefaultValue("<Work5>", "Н. контр."),
            new StampAttributeDefaultValue("<Work6>", "Утв."),
        },
        [StampBlockNames.MainStampMiddleForm5] = new[]
        {
            new StampAttributeDefaultValue("<Work1>", "Разраб."),
            new StampAttributeDefaultValue("<Work2>", "Пров."),
            new StampAttributeDefaultValue("<Work3>", "Т. контр."),
            new StampAttributeDefaultValue("<Work4>", "Н. контр."),
        },
    };
}
