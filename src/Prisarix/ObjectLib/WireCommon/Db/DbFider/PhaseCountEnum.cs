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

        // The callers' other names for the two stored phase counts (the enum has no third value):
        // single-phase (stored 1)...
        C1 = ONE,
        UsingOnePoles = ONE,
        СountPhase1 = ONE,
        _1 = ONE,
        P1 = ONE,
        DividedAB = ONE,
        Single = ONE,
        OnePhase = ONE,

        // ...and the second stored value (2), three-phase, which several callers name "two".
        DEUCE = THREE,
        PhaseCount2 = THREE,
        Двухфазный = THREE,
        Double = THREE,
        PHASE_COUNT_3 = THREE,
        Two = THREE,
        _2 = THREE,
        TwoPhase = THREE,
        P2 = THREE,
        THREE_PHASES_ENUM = THREE,
        UsingTwoPoles = THREE,
        ThreePhaseAndZeroDivided = THREE,
        Triple = THREE,
        ThreePhase = THREE
    }
}
