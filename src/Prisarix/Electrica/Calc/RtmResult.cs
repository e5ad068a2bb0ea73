/*
 * Extends a load table row with total and per-phase active and reactive powers, plus the most
 * loaded phase. FillMaxPhase adds an extra load to the stored per-phase values and compares the
 * resulting apparent powers. The stored phase values themselves are not changed.
 */
using Prisarix.Electrica;

namespace Prisarix.Electrica.Calc
{
    internal sealed class RtmResult : RtmRecord, IRtmResult
    {
        public double Pabc { get; set; }

        public double Pa { get; set; }

        public double Pb { get; set; }

        public double Pc { get; set; }

        public double Qabc { get; set; }

        public double QabcComp { get; set; }

        public double Qa { get; set; }

        public double Qb { get; set; }

        public double Qc { get; set; }

        /// <summary>
        /// Defaults to phase A until FillMaxPhase runs.
        /// </summary>
        public ElPhaseEnum MaxPhase { get; set; } = ElPhaseEnum.A;

        public bool IsBriefEquipmentResult { get; set; }

        /// <summary>
        /// Picks the phase with the largest apparent power after adding exLoad to each phase.
        /// </summary>
        internal void FillMaxPhase(PcResult exLoad)
        {
            var pa = Pa + exLoad.Pa;
            var pb = Pb + exLoad.Pb;
            var pc = Pc + exLoad.Pc;
            var qa = Qa + exLoad.Qa;
            var qb = Qb + exLoad.Qb;
            var qc = Qc + exLoad.Qc;

            var sa = ElPowerCalculator.Sp(pa, qa);
            var sb = ElPowerCalculator.Sp(pb, qb);
            var sc = ElPowerCalculator.Sp(pc, qc);

            MaxPhase = ElPhaseEnum.A;
            var maxVal = sa;

            // Strict comparisons keep the earlier phase on ties. Example: sa=10, sb=12, sc=12
            // selects B.
            if (sb > maxVal)
            {
                MaxPhase = ElPhaseEnum.B;
                maxVal = sb;
            }

            if (sc > maxVal)
            {
                MaxPhase = ElPhaseEnum.C;
            }
        }
    }
}
