using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Способ указания ограничения для кабелей в канале
    /// </summary>
    public enum ScsRestrictionCablesInCanalEnum
    {
        /// <summary>
        /// По объему
        /// </summary>
        [EnumValue( WireCommonLocalizationDictionary.RestrictionCablesByVolume)]
        BY_VOLUME,

        /// <summary>
        /// По количеству
        /// </summary>
        [EnumValue( WireCommonLocalizationDictionary.RestrictionCablesByNumber)]
        BY_NUMBER,

        // Members the callers name beyond the ones above.
        None,
        Count = BY_NUMBER,
        Number = BY_NUMBER,
        /// <summary>The usual restriction: by the canal's fill (volume).</summary>
        Normal = BY_VOLUME,
        /// <summary>Cables whose numbers do not match may not share the canal (OPS).</summary>
        CablesOfNonMatchingNumbers = 3
    }
}
