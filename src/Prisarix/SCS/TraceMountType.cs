/*
 * Trace mount placements; the first four carry EnumValue localization tags and the rest, 4 to 7,
 * do not.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Тип канала
    /// </summary>
    public enum TraceMountType
    {
        /// <summary>
        /// NotDefined is 0, the default, and is tagged with the horizontal mount schema entry.
        /// </summary>
        [EnumValue( WireCommonLocalizationDictionary.TrancerHorizMountSchema )]
        NotDefined = 0,
        [EnumValue( WireCommonLocalizationDictionary.TrancerMountSchemaOnWall)]
        Wall = 1,
        [EnumValue( WireCommonLocalizationDictionary.TrancerMountSchemaOnCeiling)]
        Сeiling = 2,
        [EnumValue( WireCommonLocalizationDictionary.TrancerMountSchemaOnFloor)]
        Floor = 3,

        // Members the callers name beyond the ones above.
        EmbeddedIn = 4,
        Hanging = 5,
        Pillar = 6,
        UnderConstruction = 7,
    }


}
