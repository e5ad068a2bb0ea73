using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbFider
{
    /// <summary>
    /// The stored values are not phase counts. THREE is 2, so take the count from the label, not
    /// from a cast.
    /// </summary>
    [EnumAttribute(PhaseCountEnum.ONE, "1", PhaseCountEnum.THREE, "3")]
    public enum PhaseCountEnum
    {
        ONE = 1,
        THREE = 2,

        // Members the callers name beyond the ones above.
        C1 = 3,
        DEUCE = 4,
        DividedAB = 5,
        PhaseCount2 = 6,
        ThreePhaseAndZeroDivided = 7,
        UsingOnePoles = 8,
        UsingTwoPoles = 9,
        Двухфазный = 10,
        Double = 11,
        PHASE_COUNT_3 = 12,
        Two = 13,
        СountPhase1 = 14,
        _1 = 15,
        _2 = 16,
        TwoPhase = 17,
        P1 = 18,
        P2 = 19,
        THREE_PHASES_ENUM = 20,

        // Other names the callers use for one and three phases.
        OnePhase = ONE,
        ThreePhase = THREE
    }
}
