/*
 * Named phase values with one shared instance per ElPhaseEnum member, plus a mapping from that
 * enum to a phase count.
 */
namespace Prisarix.Electrica
{
    #region Using Directives

    using System;

    using Prisarix.ObjectLib.WireCommon.Db.DbFider;

    #endregion

    #region Class: ElPhase

    public class ElPhase
    {
        #region Fields

        public static ElPhase phaseABC = new ElPhase("ABC");

        public static ElPhase phaseA = new ElPhase("A");

        public static ElPhase phaseB = new ElPhase("B");

        public static ElPhase phaseC = new ElPhase("C");

        public static ElPhase phaseP = new ElPhase("P");

        public string Name = "ABC";

        #endregion

        #region Constructors and Destructors

        public ElPhase(string pName)
        {
            this.Name = pName;
        }

        #endregion

        #region Public Methods and Operators

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Returns the shared instance, so the same enum value always gives the same object.
        /// </summary>
        public static ElPhase GetPhase(ElPhaseEnum phase)
        {
            switch (phase)
            {
                case ElPhaseEnum.ABC:
                    return phaseABC;
                case ElPhaseEnum.A:
                    return phaseA;
                case ElPhaseEnum.B:
                    return phaseB;
                case ElPhaseEnum.C:
                    return phaseC;
                case ElPhaseEnum.P:
                    return phaseP;

                default:
                    // Values outside the five listed members throw.
                    throw new Exception("Unknown ElPhaseEnum value");
            }

        }

        /// <summary>
        /// ABC counts as three phases; A, B, C and P each count as one.
        /// </summary>
        public static PhaseCountEnum GetPhaseCount(ElPhaseEnum phase)
        {
            switch (phase)
            {
                case ElPhaseEnum.ABC:
                    return PhaseCountEnum.THREE;
                case ElPhaseEnum.A:
                case ElPhaseEnum.B:
                case ElPhaseEnum.C:
                case ElPhaseEnum.P:
                    return PhaseCountEnum.ONE;
                default:
                    throw new Exception("Unknown ElPhaseEnum value");
            }
        }

        #endregion
    }

    #endregion
}
