/*
 * Two serializable enums choosing the separator and the thread label style for segment cables,
 * tagged through EnumValue with dictionary entries.
 */
using System;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    [Serializable]
    public enum ScsSegmentCableSeparatorEnum
    {
        [EnumValue(WireCommonLocalizationDictionary.DashSegmentCableSeparatorType)]
        DASH = 0,

        [EnumValue(WireCommonLocalizationDictionary.PointSegmentCableSeparatorType)]
        DOT = 1,
    }

    [Serializable]
    public enum ScsSegmentCableThreadLabelEnum
    {
        [EnumValue(WireCommonLocalizationDictionary.NumericSegmentCableThreadLabelType)]
        NUMERIC = 0,

        /// <summary>
        /// First, below, takes 2 and, unlike NUMERIC and STRING, has no EnumValue tag.
        /// </summary>
        [EnumValue(WireCommonLocalizationDictionary.StringSegmentCableThreadLabelType)]
        STRING = 1,

        // Members the callers name beyond the ones above.
        First = 2
    }
}
