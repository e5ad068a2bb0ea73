/*
 * Lists the kinds a cable tray fitting can take; the members carry implicit numbers in declared
 * order, from OTHER = 0 to Join = 32.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits
{
    /// <summary>
    /// Kind of a cable tray fitting; OTHER for any fitting not listed.
    /// </summary>
    public enum ScsGutterFittingTypeEnum
    {
        /// <summary>
        /// OTHER is 0, so it is what an unset field of this type holds; inserting a member above it
        /// would change that default.
        /// </summary>
        OTHER,
        BEND,
        VERTICAL_BEND_INNER,
        VERTICAL_BEND_OUTER,
        VERTICAL_BENT_UNIVERSE,
        TRIPLE,
        TRIPLET,
        CROSS,
        JOINT,
        CORK,
        COLLAR,
        HORIZONTAL_PASSAGE,
        VERTICAL_PASSAGE,
        ANGLE,
        ANGLE90,
        ANGLE_INN,
        ANGLE_UNIVERSAL,
        COUPLER,
        COUPLER90,
        START_TERMINATOR,
        MIDDLE_TERMINATOR,
        MIDDLE_TERMINATOR90,
        /// <summary>
        /// From Angular on the names use mixed case rather than upper case. C# treats both
        /// spellings as ordinary, distinct member names, and their numbers simply carry on from 22.
        /// </summary>
        Angular,
        Flat,
        SpecialElement,
        SpecAngular,
        SpecElement,
        ChangeHeight,
        CrossFittingForSnC,
        SteelSectionBending,
        SplittingMachine,
        CableLow,
        Join
    }
}
