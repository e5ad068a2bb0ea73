/*
 * Holds and computes the power figures for one node of a calculation tree: installed, demand and
 * per-phase active and reactive power, current, power factor and phase imbalance. The values come
 * from one of two sources. The first is a list of consumers: `Calculate(bool, IList,
 * PhaseCountEnum)` runs `AccumulatePower` and then scales the sums by a demand factor `Kc`, taken
 * from the root result or a parent. The second is a list of child results: `Calculate(List,
 * PhaseCountEnum)` sums the children and averages their `Kc` weighted by `Pinst_work`. Both paths
 * derive `CosPhi` and `Icalc` from the totals, then call `RecalcPowerByPhaseDisbalance` to fill
 * the `*Phase` values and `PhaseDisbalance`, which the `*Result` and display properties read.
 * Every accumulator uses `+=`, so repeated calls on one instance keep adding to earlier sums.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Et;
using PhaseCountEnum = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum;

namespace Prisarix.Electrica.Calc
{
    public class PcResult : EtPowerCalcItem
    {
        /// <summary>
        /// Matching is by runtime type only, so any two results of the same class count as the same
        /// item whatever their values; a null argument throws through the guard.
        /// </summary>
        public virtual bool IsSameItemInData(PcResult otherResultItem)
        {
            Guard.ThrowIf.Argument.IsNull(otherResultItem, nameof(otherResultItem));
            return this.GetType() == otherResultItem.GetType();
        }

        /// <summary>
        /// When true, the three phase-current getters divide by `LowerU1F` instead of
        /// `VoltageData.OnePhaseVoltage`.
        /// </summary>
        public bool UseLowerU { get; set; }
        
        public double LowerU1F { get; set; }
        
        public double LowerU3F { get; set; }

        /// <summary>
        /// Installed power: the sum of the per-phase installed sums, plus `Pabc_inst` outside
        /// `DividedAB` mode; skipped consumers are included.
        /// </summary>
        public double Pinst { get; set; }

        [PropertyOrder(100)]
        [Property(
            Text = WireCommonLocalizationDictionary.InstallPowerText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.InstallPowerDescr,
            ReadOnly = true)]
        public string PinstPrp => string.Format(WireCommonLocalizationDictionary.InstallPower_uni.GetLocalizedString(), DoubleParser.ToString(Math.Round(Pinst, 2), (string?)null));

        /// <summary>
        /// Demand active power after `Kc` is applied; `PcalcPrp` shows `PcalcResult`, which may be
        /// the worst-phase value instead.
        /// </summary>
        public double Pcalc { get; set; }
        [PropertyOrder(101)]
        [Property(
            Text = WireCommonLocalizationDictionary.CalculatedPowerText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.CalculatedPowerDescr,
            ReadOnly = true)]
        public virtual string PcalcPrp => string.Format(WireCommonLocalizationDictionary.InstallPower_uni.GetLocalizedString(), DoubleParser.ToString(Math.Round(PcalcResult, 2), (string?)null));
        
        /// <summary>
        /// Three times the active power of the most loaded phase, set by
        /// `RecalcPowerByPhaseDisbalance`; it equals `Pcalc` in `DividedAB` mode or when the worst
        /// phase has zero apparent power.
        /// </summary>
        public double PcalcPhase { get; set; }

        /// <summary>
        /// Below the imbalance limit the balanced total is used; at or above it, the worst-phase
        /// value. For example, with `Pa` 10 and `Pb`, `Pc` and `Pabc` all zero, the imbalance is
        /// 100 %, so for any limit of 100 or less this returns 30 rather than 10.
        /// </summary>
        public virtual double PcalcResult => PhaseDisbalance < MaxPhaseDisbalance ? Pcalc : PcalcPhase;

        public double Qcalc { get; set; }
        [PropertyOrder(103)]
        [Property(
            Text = WireCommonLocalizationDictionary.CalculatedPowerQText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.CalculatedReactivePowerDescr,
            ReadOnly = true)]
        public virtual string QcalcPrp => string.Format(WireCommonLocalizationDictionary.InstallPower_uni.GetLocalizedString(), DoubleParser.ToString(Math.Round(QcalcResult, 2), (string?)null));

        public double QcalcPhase { get; set; }
        /// <summary>
        /// Same strict-less-than switch as `PcalcResult`, applied to reactive power.
        /// </summary>
        public virtual double QcalcResult => PhaseDisbalance < MaxPhaseDisbalance ? Qcalc : QcalcPhase;
        
        public double Icalc { get; set; }
        [PropertyOrder(105)]
        [Property(
            Text = WireCommonLocalizationDictionary.IText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.IDescr,
            ReadOnly = true)]
        public virtual string IcalcPrp => DoubleParser.ToString(Math.Round(IcalcResult, 2), (string?)null) + " A";

        public double IcalcPhase { get; set; }

        [PropertyOrder(105)]
        [Property(
            Text = WireCommonLocalizationDictionary.IPhaseText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.CalculatedPowerDescr,
            ReadOnly = true)]
        public string IcalcPhasePrp => string.Format(WireCommonLocalizationDictionary.IPhase_uni.GetLocalizedString(), DoubleParser.ToString(Math.Round(IcalcPhase, 2), (string?)null));

        /// <summary>
        /// Same switch for current; `IcalcPhasePrp` always shows the worst-phase current regardless
        /// of imbalance.
        /// </summary>
        public virtual double IcalcResult => PhaseDisbalance < MaxPhaseDisbalance ? Icalc : IcalcPhase;

        /// <summary>
        /// Defaults to 1.0, so a node that returns early from `Calculate` with no installed power
        /// still reports unity power factor.
        /// </summary>
        public double CosPhi { get; set; } = 1.0;
        [PropertyOrder(106)]
        [Property(
            Text = "CosPhi", Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.CosPhiDescr,
            ReadOnly = true)]
        public virtual string CosPhiPrp => DoubleParser.ToString(Math.Round(CosPhiResult, 2), (string?)null) ?? "";

        /// <summary>
        /// Worst-phase power factor, filled by `RecalcPowerByPhaseDisbalance`; defaults to 1.0 like
        /// `CosPhi`.
        /// </summary>
        public double CosPhiPhase { get; set; } = 1.0;
        public virtual double CosPhiResult => PhaseDisbalance < MaxPhaseDisbalance ? CosPhi : CosPhiPhase;

        /// <summary>
        /// tan φ = √(1 − cos²φ) / cos φ; for example cos 0.8 gives 0.6 / 0.8 = 0.75. A non-positive
        /// cos yields 0 instead of dividing by zero. The child-summing path uses this value to
        /// rebuild reactive power.
        /// </summary>
        public double TgPhi => CosPhi > 0.0 ? Math.Sqrt(1.0 - CosPhi * CosPhi) / CosPhi : 0.0;
        public double TgPhiPhase => CosPhiPhase > 0.0 ? Math.Sqrt(1.0 - CosPhiPhase * CosPhiPhase) / CosPhiPhase : 0.0;
        [PropertyOrder(107)]
        [Property(
            Text = "TgPhi", Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.TgPhiDescr,
            ReadOnly = true)]
        public string TgPhiPrp => DoubleParser.ToString(Math.Round(TgPhiResult, 2), (string?)null) ?? "";

        /// <summary>
        /// Same limit test as the other `*Result` properties, choosing between the total and
        /// worst-phase tan φ.
        /// </summary>
        public double TgPhiResult => PhaseDisbalance < MaxPhaseDisbalance ? TgPhi : TgPhiPhase;

        /// <summary>
        /// Demand factor: set from `GetKc` in the consumer path and as a `Pinst_work`-weighted
        /// average in the child paths. During child accumulation it temporarily holds the weighted
        /// sum rather than a factor.
        /// </summary>
        public double Kc { get; set; } = 1.0;

        [PropertyOrder(108)]
        [Property(
            Text = WireCommonLocalizationDictionary.KsText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.KsDescr,
            ReadOnly = true)]
        public string KcPrp => DoubleParser.ToString(Math.Round(Kc, 2), (string?)null) ?? "";

        /// <summary>
        /// Percentage (Smax − Smin) / Smax × 100 over the three phases, set by `RecalcDisbalance`;
        /// it is forced to 0 in `DividedAB` mode.
        /// </summary>
        public double PhaseDisbalance { get; set; }

        public double MaxPhaseDisbalance => VoltageData.MaxPhaseDisbalanceDistrNet;

        /// <summary>
        /// Compares the rounded phase currents. Ties go to the earlier phase: with A = B = 5 and C
        /// = 3 the result is A, and with B = C above A it is B.
        /// </summary>
        public ElPhaseEnum MaxPhase
        {
            get
            {
                if (PhaseAPrp >= PhaseBPrp && PhaseAPrp >= PhaseCPrp)
                    return ElPhaseEnum.A;
                if (PhaseBPrp >= PhaseCPrp)
                    return ElPhaseEnum.B;
                return ElPhaseEnum.C;
            }
        }

        [PropertyOrder(108)]
        [Property(
            Text = WireCommonLocalizationDictionary.PhaseDisbText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.PhaseDisbDescr,
            ReadOnly = true)]
        public double PhaseDisbalancePrp => Math.Round(PhaseDisbalance, 2);
        
        [PropertyOrder(109)]
        [Property(
            Text = WireCommonLocalizationDictionary.InstCurrAText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.InstCurrADescr,
            ReadOnly = true)]
        public double PhaseAPrp
        {
            get
            {
                // Phase A load is its own load plus a third of the three-phase load, with a third
                // of the three-phase compensation taken off the reactive part.
                var pTotal = Pabc / 3.0 + Pa;
                var qTotal = (Qabc / 3.0) + Qa - (QabcComp / 3.0);
                var sTotal = ElPowerCalculator.Sp(pTotal, qTotal);
                var usingU = VoltageData.OnePhaseVoltage;
                if (UseLowerU)
                    usingU = LowerU1F;
                // The apparent power is multiplied by 1000 before dividing by the phase voltage;
                // for example 2.3 over 230 V gives 10, rounded to two decimals.
                return Math.Round(sTotal * 1000 / usingU, 2);
            }
        }

        /// <summary>
        /// Same phase-A totals as `PhaseAPrp`, but returns the rounded apparent power itself;
        /// `UseLowerU` does not affect it.
        /// </summary>
        public double SaPrp
        {
            get
            {
                var pTotal = Pabc / 3.0 + Pa;
                var qTotal = (Qabc / 3.0) + Qa - (QabcComp / 3.0);
                return Math.Round(ElPowerCalculator.Sp(pTotal, qTotal), 2);
            }
        }

        [PropertyOrder(110)]
        [Property(
            Text = WireCommonLocalizationDictionary.InstCurrBText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.InstCurrBDescr,
            ReadOnly = true)]
        public double PhaseBPrp
        {
            get
            {
                var pTotal = Pabc / 3.0 + Pb;
                var qTotal = (Qabc / 3.0) + Qb - (QabcComp / 3.0);
                var sTotal = ElPowerCalculator.Sp(pTotal, qTotal);
                var usingU = VoltageData.OnePhaseVoltage;
                if (UseLowerU)
                    usingU = LowerU1F;
                return Math.Round(sTotal * 1000 / usingU, 2);
            }
        }

        /// <summary>
        /// Phase-B counterpart of `SaPrp`.
        /// </summary>
        public double SbPrp
        {
            get
            {
                var pTotal = Pabc / 3.0 + Pb;
                var qTotal = (Qabc / 3.0) + Qb - (QabcComp / 3.0);
                return Math.Round(ElPowerCalculator.Sp(pTotal, qTotal), 2);
            }
        }

        [PropertyOrder(111)]
        [Property(
            Text = WireCommonLocalizationDictionary.InstCurrCText, Category = PlatformLocalizationDictionary.PropertiesCategory,
            Description = WireCommonLocalizationDictionary.InstCurrCDescr,
            ReadOnly = true)]
        public double PhaseCPrp
        {
            get
            {
                var pTotal = Pabc / 3.0 + Pc;
                var qTotal = (Qabc / 3.0) + Qc - (QabcComp / 3.0);
                var sTotal = ElPowerCalculator.Sp(pTotal, qTotal);
                var usingU = VoltageData.OnePhaseVoltage;
                if (UseLowerU)
                    usingU = LowerU1F;
                return Math.Round(sTotal * 1000 / usingU, 2);
            }
        }

        /// <summary>
        /// Phase-C counterpart of `SaPrp`.
        /// </summary>
        public double ScPrp
        {
            get
            {
                var pTotal = Pabc / 3.0 + Pc;
                var qTotal = (Qabc / 3.0) + Qc - (QabcComp / 3.0);
                return Math.Round(ElPowerCalculator.Sp(pTotal, qTotal), 2);
            }
        }

        /// <summary>
        /// The `*_inst` sums grow for every consumer, including skipped ones; the `*_skipped` sums
        /// record what was left out, so `Pinst_work` = `Pinst` − skipped.
        /// </summary>
        public double Pabc_inst { get; set; }
        public double Pa_inst { get; set; }
        public double Pb_inst { get; set; }
        public double Pc_inst { get; set; }
        public double Pinst_work { get; set; }
        public double Pabc_skipped { get; set; }
        public double Pphase_skipped { get; set; }

        /// <summary>
        /// Working sums: nominal power divided by efficiency, multiplied by `Kc` in `Calculate`.
        /// `QabcComp` is subtracted from reactive totals wherever phases are combined.
        /// </summary>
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
        /// Picks the phase whose `Sp` of its total P and Q is largest and outputs that phase's P
        /// and Q. Because the comparisons are strict, ties keep the earlier phase (A before B
        /// before C).
        /// </summary>
        public void MaxPhase_PActive(out double Pmax, out double Qmax)
        {
            var Pa_total = Pa + Pabc / 3.0;
            var Pb_total = Pb + Pabc / 3.0;
            var Pc_total = Pc + Pabc / 3.0;
            var Qa_total = Qa + Qabc / 3.0 - QabcComp / 3.0;
            var Qb_total = Qb + Qabc / 3.0 - QabcComp / 3.0;
            var Qc_total = Qc + Qabc / 3.0 - QabcComp / 3.0;
            var S2A = ElPowerCalculator.Sp(Pa_total, Qa_total);
            var S2B = ElPowerCalculator.Sp(Pb_total, Qb_total);
            var S2C = ElPowerCalculator.Sp(Pc_total, Qc_total);
            var S2max = S2A;
            Pmax = Pa_total;
            Qmax = Qa_total;
            if (S2B > S2max)
            {
                Pmax = Pb_total;
                Qmax = Qb_total;
                S2max = S2B;
            }

            if (S2C > S2max)
            {
                Pmax = Pc_total;
                Qmax = Qc_total;
                S2max = S2C;
            }
        }

        /// <summary>
        /// Mirror of `MaxPhase_PActive` with strict less-than, so ties again keep the earlier
        /// phase.
        /// </summary>
        public void MinPhase_PActive(out double Pmin, out double Qmin)
        {
            var Pa_total = Pa + Pabc / 3.0;
            var Pb_total = Pb + Pabc / 3.0;
            var Pc_total = Pc + Pabc / 3.0;
            var Qa_total = Qa + Qabc / 3.0 - QabcComp / 3.0;
            var Qb_total = Qb + Qabc / 3.0 - QabcComp / 3.0;
            var Qc_total = Qc + Qabc / 3.0 - QabcComp / 3.0;
            var S2A = ElPowerCalculator.Sp(Pa_total, Qa_total);
            var S2B = ElPowerCalculator.Sp(Pb_total, Qb_total);
            var S2C = ElPowerCalculator.Sp(Pc_total, Qc_total);
            var S2min = S2A;
            Pmin = Pa_total;
            Qmin = Qa_total;
            if (S2B < S2min)
            {
                Pmin = Pb_total;
                Qmin = Qb_total;
                S2min = S2B;
            }

            if (S2C < S2min)
            {
                Pmin = Pc_total;
                Qmin = Qc_total;
                S2min = S2C;
            }
        }

        public void Calculate(bool isUseKpd, IList<IItem> consumers, PhaseCountEnum poleCount)
        {
            // Uses restricted mode (`fullMode` false), so consumers excluded for the current mode
            // or season are skipped.
            var consumersWorkCount = AccumulatePower(consumers, isUseKpd, false);
            // Floored at 1 so `GetKc` never receives a zero or negative count.
            if (consumersWorkCount <= 0)
                consumersWorkCount = 1;

            // In `DividedAB` mode the three-phase sums are ignored: `Pabc` and `Qabc` stay
            // accumulated but unscaled and do not enter `Pcalc` or `Qcalc`.
            if (poleCount == PhaseCountEnum.DividedAB)
            {
                Pinst = Pa_inst + Pb_inst + Pc_inst;
                Pinst_work = Pinst - Pphase_skipped;
                Kc = GetKc(consumersWorkCount, Pinst);
                Pa *= Kc;
                Pb *= Kc;
                Pc *= Kc;
                Qa *= Kc;
                Qb *= Kc;
                Qc *= Kc;
                Pcalc = Pa + Pb + Pc;
                Qcalc = Qa + Qb + Qc;

                // Returning here leaves `CosPhi`, `Icalc`, the `*Phase` values and
                // `PhaseDisbalance` at their earlier values.
                if (Pinst.EqualsWithEpsilon(0))
                    return;

                // The phase sums already carry Kc, as Qcalc does.
                var p2 = Pa + Pb + Pc;
                var s2 = ElPowerCalculator.Sp(p2, Qcalc);
                CosPhi = s2 > 0 ? p2 / s2 : 1.0;
                // Current is derived from the apparent power and the pole count.
                Icalc = ElPowerCalculator.CalculateCurrent(s2, poleCount);
                RecalcPowerByPhaseDisbalance(PhaseCountEnum.DividedAB);
            }
            else
            {
                // All other pole counts include the three-phase consumers in the installed and
                // skipped totals.
                Pinst = Pa_inst + Pb_inst + Pc_inst + Pabc_inst;
                Pinst_work = Pinst - Pphase_skipped - Pabc_skipped;
                Kc = GetKc(consumersWorkCount, Pinst);
                Pabc *= Kc;
                Qabc *= Kc;
                Pa *= Kc;
                Pb *= Kc;
                Pc *= Kc;
                Qa *= Kc;
                Qb *= Kc;
                Qc *= Kc;
                Pcalc = Pa + Pb + Pc + Pabc;
                // Compensation is subtracted without being multiplied by `Kc`, since only the load
                // sums above are scaled.
                Qcalc = Qa + Qb + Qc + Qabc - QabcComp;

                // A node holding only compensation still gets its power factor and current,
                // because the method returns only when both values are zero.
                if (Pinst.EqualsWithEpsilon(0) && QabcComp.EqualsWithEpsilon(0))
                    return;

                var s2 = ElPowerCalculator.Sp(Pcalc, Qcalc);
                CosPhi = s2 > 0 ? Pcalc / s2 : 1.0;
                Icalc = ElPowerCalculator.CalculateCurrent(s2, poleCount);
                // The fixed mode passed here decides the branch in `RecalcPowerByPhaseDisbalance`,
                // not the `poleCount` argument.
                RecalcPowerByPhaseDisbalance(PhaseCountEnum.ThreePhaseAndZeroDivided);
            }
        }

        /// <summary>
        /// Reserved equipment is excluded even in full mode. Otherwise full mode takes every
        /// consumer, and restricted mode defers to the mode and season check.
        /// </summary>
        private bool IsUsedInAccumulate(IConsumerData consumer, bool fullMode)
        {
            if (consumer.IsReservedEquipFound)
                return false;
            if (fullMode)
                return true;
            return !consumer.GetIsNotUseInCalculation(PowerCalculationMode, PowerCalculationSeason);
        }

        /// <summary>
        /// Накапливает мощности и возвращает количество абонентов
        /// </summary>
        public virtual int AccumulatePower(IList<IItem> consumers, bool isUseKpd, bool fullMode)
        {
            var consumersWorkCount = 0;
            // Items that do not implement `IConsumerData` are ignored.
            foreach (var consumer in consumers.OfType<IConsumerData>())
            {
                // The count applies only the mode and season check; the reserve flag and
                // `fullMode` do not affect it, and `P`-phase consumers are counted too.
                if (!consumer.GetIsNotUseInCalculation(PowerCalculationMode, PowerCalculationSeason))
                {
                    consumersWorkCount++;
                }
                // Efficiency divides both powers: `Pnom` 10 with `kpd` 0.8 and `TgPhi` 0.75 adds
                // 12.5 to P and 9.375 to Q.
                var kpd = 1.0;
                if (isUseKpd)
                    kpd = consumer.Kpd;
                switch (consumer.Phase)
                {
                    case ElPhaseEnum.ABC:
                        // Installed power is added before the skip check, so `Pinst` includes
                        // consumers that are later skipped.
                        Pabc_inst += consumer.Pnom;
                        if (!IsUsedInAccumulate(consumer, fullMode))
                        {
                            Pabc_skipped += consumer.Pnom;
                            // `continue` applies to the `foreach`, so the next consumer is
                            // processed.
                            continue;
                        }

                        Pabc += consumer.Pnom / kpd;
                        Qabc += consumer.Pnom * consumer.TgPhi / kpd;
                        // Compensation is summed from `Qnom` without the efficiency divisor.
                        QabcComp += consumer.Qnom;
                        break;
                    case ElPhaseEnum.A:
                        Pa_inst += consumer.Pnom;
                        if (!IsUsedInAccumulate(consumer, fullMode))
                        {
                            Pphase_skipped += consumer.Pnom;
                            continue;
                        }

                        Pa += consumer.Pnom / kpd;
                        Qa += consumer.Pnom * consumer.TgPhi / kpd;
                        break;
                    case ElPhaseEnum.B:
                        Pb_inst += consumer.Pnom;
                        if (!IsUsedInAccumulate(consumer, fullMode))
                        {
                            Pphase_skipped += consumer.Pnom;
                            continue;
                        }

                        Pb += consumer.Pnom / kpd;
                        Qb += consumer.Pnom * consumer.TgPhi / kpd;
                        break;
                    case ElPhaseEnum.C:
                        Pc_inst += consumer.Pnom;
                        if (!IsUsedInAccumulate(consumer, fullMode))
                        {
                            Pphase_skipped += consumer.Pnom;
                            continue;
                        }

                        Pc += consumer.Pnom / kpd;
                        Qc += consumer.Pnom * consumer.TgPhi / kpd;
                        break;
                    // Consumers on phase `P` add nothing to any sum.
                    case ElPhaseEnum.P:
                        break;
                    default:
                        // Any other phase value throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
            return consumersWorkCount;
        }

        /// <summary>
        /// Scales `Pcalc` and the working P and Q sums by `coef`. `Qcalc`, the installed sums, the
        /// compensation and `Kc` are left unchanged.
        /// </summary>
        public void MultiplyBy(double coef)
        {
            Pcalc *= coef;
            Pabc *= coef; Qabc *= coef;
            Pa *= coef; Qa *= coef;
            Pb *= coef; Qb *= coef;
            Pc *= coef; Qc *= coef;
        }

        /// <summary>
        /// Turns `Kc` into a running `Pinst_work`-weighted sum, which `Calculate` later divides by
        /// the new `Pinst_work`. For example, on a fresh node, children with (10, 0.5) and (30,
        /// 1.0) give 35 / 40 = 0.875.
        /// </summary>
        private void AccumulatePower(List<PcResult> results)
        {
            Kc = Pinst_work * Kc;
            foreach (var result in results)
            {
                Pabc_inst += result.Pabc_inst;
                // Child Q is rebuilt from the child's P times its overall tg phi, not taken from
                // the child's own Q sums. That tg phi already carries the child's compensation, so
                // QabcComp, summed below and taken off again, is added back here.
                Pabc += result.Pabc; Qabc += result.Pabc * result.TgPhi + result.QabcComp;
                QabcComp += result.QabcComp;
                Pabc_skipped += result.Pabc_skipped;
                Pphase_skipped += result.Pphase_skipped;
                
                Pa_inst += result.Pa_inst;
                // Phase reactive power is rebuilt from each child's phase P times the child's
                // overall tan φ, not its per-phase Q.
                Pa += result.Pa; Qa += result.Pa * result.TgPhi;
                Pb_inst += result.Pb_inst;
                Pb += result.Pb; Qb += result.Pb * result.TgPhi;
                Pc_inst += result.Pc_inst;
                Pc += result.Pc; Qc += result.Pc * result.TgPhi;
                // Totals are summed from the children's own `Pcalc` and `Qcalc`, not recomputed
                // from the phase sums.
                Pcalc += result.Pcalc;
                Qcalc += result.Qcalc;
                Kc += (result.Pinst_work * result.Kc);
            }
        }
        
        /// <summary>
        /// Takes `Kc` from the master item that the root result returns for this node. Failing
        /// that, it asks the parent, so the chain of `PcResult` parents must reach a node with a
        /// master item. The count and installed power are only passed along here.
        /// </summary>
        protected virtual double GetKc(int consumersCount, double pinst)
        {
            var node = RootResult?.GetMasterResultItem(this);
            if (node != null)
                return node.Kc;
            var pcResult = this.Parent as PcResult; 
            return pcResult!.GetKc(consumersCount, pinst);
        }

        /// <summary>
        /// Child-summing path: accumulate the children, then derive installed power and the
        /// averaged `Kc` by the same mode split as the consumer path.
        /// </summary>
        public void Calculate(List<PcResult> results, PhaseCountEnum poleCount)
        {
            AccumulatePower(results);

            if (poleCount == PhaseCountEnum.DividedAB)
            {
                Pinst = Pa_inst + Pb_inst + Pc_inst;
                Pinst_work = Pinst - Pphase_skipped;
                // If nothing is working, `Kc` falls back to 1.0 rather than dividing by zero.
                Kc = Pinst_work > 0 ? Kc / Pinst_work : 1.0;
                if (Pinst.EqualsWithEpsilon(0))
                    return;
            }
            else
            {
                Pinst = Pa_inst + Pb_inst + Pc_inst + Pabc_inst;
                Pinst_work = Pinst - Pphase_skipped - Pabc_skipped;
                Kc = Pinst_work > 0 ? Kc / Pinst_work : 1.0;
                // Returns early only when both installed power and `Qcalc` are zero.
                if (Pinst.EqualsWithEpsilon(0) && Qcalc.EqualsWithEpsilon(0))
                    return;
            }
            var s2 = ElPowerCalculator.Sp(Pcalc, Qcalc);
            // Power factor is set to 1.0 when `Pcalc` is not positive.
            CosPhi = Pcalc > 0 ? Pcalc / s2 : 1.0;
            Icalc = ElPowerCalculator.CalculateCurrent(s2, poleCount);
            RecalcPowerByPhaseDisbalance(poleCount);
        }

        /// <summary>
        /// Forwards to the child-summing `Calculate`.
        /// </summary>
        public void AddPcResult(List<PcResult> results, PhaseCountEnum poleCount)
        {
            Calculate(results, poleCount);
        }

        #region Поля и свойства

        /// <summary>
        /// Базовый результат рассчета
        /// </summary>
        public IPowerCalcData? RootResult { get; private set; }

        /// <summary>
        /// Without a root result the mode defaults to `Normal`; the season below defaults to
        /// `Winter`.
        /// </summary>
        public virtual PowerCalculationMode PowerCalculationMode =>
            RootResult?.PowerCalculationMode ?? PowerCalculationMode.Normal;

        public virtual PowerCalculationSeason PowerCalculationSeason => RootResult?.PowerCalculationSeason ??
                                                                        PowerCalculationSeason.Winter;

        #endregion

        /// <summary>
        /// Pushes the root result down recursively to `PcResult` children only. Children added
        /// after this call do not receive it.
        /// </summary>
        public void SetRootResult(IPowerCalcData? pcResult)
        {
            RootResult = pcResult;

            foreach (var item in this.Children.OfType<PcResult>())
            {
                item.SetRootResult(pcResult);
            }
        }

        /// <summary>
        /// Copies the stored sums and computed results. `RootResult`, `UseLowerU` and the lower
        /// voltages are not copied.
        /// </summary>
        public void SetDataFrom(PcResult data)
        {
            Pabc_inst = data.Pabc_inst;
            Pabc = data.Pabc;
            Qabc = data.Qabc;
            QabcComp = data.QabcComp;
            Pabc_skipped = data.Pabc_skipped;
            Pphase_skipped = data.Pphase_skipped;
            Pa_inst = data.Pa_inst;
            Pa = data.Pa;
            Qa = data.Qa;
            Pb_inst = data.Pb_inst;
            Pb = data.Pb;
            Qb = data.Qb;
            Pc_inst = data.Pc_inst;
            Pc = data.Pc;
            Qc = data.Qc;
            Pinst = data.Pinst;
            Pinst_work = data.Pinst_work;
            Pcalc = data.Pcalc;
            Qcalc = data.Qcalc;
            Icalc = data.Icalc;
            CosPhi = data.CosPhi;
            Kc = data.Kc;
            PcalcPhase = data.PcalcPhase;
            QcalcPhase = data.QcalcPhase;
            IcalcPhase = data.IcalcPhase;
            CosPhiPhase = data.CosPhiPhase;
            PhaseDisbalance = data.PhaseDisbalance;
        }

        /// <summary>
        /// Merges one result into this one. The old `Pinst_work` is kept in `kc` to average `Kc`:
        /// (20 × 0.6 + 20 × 0.8) / 40 = 0.7. The power factor, current and imbalance are then
        /// derived again from the merged totals.
        /// </summary>
        protected void AddPwResult(PcResult result, PhaseCountEnum poleCount)
        {
            Pabc_inst += result.Pabc_inst;
            Pabc += result.Pabc;
            Qabc += result.Qabc;
            QabcComp += result.QabcComp;
            Pabc_skipped += result.Pabc_skipped;
            Pphase_skipped += result.Pphase_skipped;

            Pa_inst += result.Pa_inst;
            Pa += result.Pa;
            Qa += result.Qa;
            Pb_inst += result.Pb_inst;
            Pb += result.Pb;
            Qb += result.Qb;
            Pc_inst += result.Pc_inst;
            Pc += result.Pc;
            Qc += result.Qc;

            var kc = Pinst_work;
            Pinst += result.Pinst;
            Pinst_work += result.Pinst_work;
            Pcalc += result.Pcalc;
            Qcalc += result.Qcalc;
            Kc = Pinst_work > 0
                ? (kc * Kc + result.Pinst_work * result.Kc) / Pinst_work
                : 1.0;
            var s2 = ElPowerCalculator.Sp(Pcalc, Qcalc);
            CosPhi = s2 > 0 ? Pcalc / s2 : 1.0;
            Icalc = ElPowerCalculator.CalculateCurrent(s2, poleCount);
            RecalcPowerByPhaseDisbalance(poleCount);
        }

        /// <summary>
        /// Only these two pole counts are handled; any other value leaves the phase values and
        /// imbalance untouched.
        /// </summary>
        protected void RecalcPowerByPhaseDisbalance(PhaseCountEnum poleCount)
        {
            switch (poleCount)
            {
                case PhaseCountEnum.ThreePhaseAndZeroDivided:
                    RecalcPowerByPhaseDisbalance(poleCount, VoltageData.ThreePhaseVoltage);
                    break;
                case PhaseCountEnum.DividedAB:
                    RecalcPowerByPhaseDisbalance(poleCount, VoltageData.OnePhaseVoltage);
                    break;
            }
        }

        /// <summary>
        /// In three-phase mode the `*Phase` values describe a balanced load equal to three times
        /// the worst phase. For example, `Pa` = `Pb` = 10 and `Pc` = 4 give `PcalcPhase` 30.
        /// </summary>
        public void RecalcPowerByPhaseDisbalance(PhaseCountEnum poleCount, double usingU)
        {
            if (poleCount == PhaseCountEnum.ThreePhaseAndZeroDivided)
            {
                MaxPhase_PActive(out var pmax, out var qmax);
                PcalcPhase = 3 * pmax;
                QcalcPhase = 3 * qmax;
                var s2 = ElPowerCalculator.Sp(PcalcPhase, QcalcPhase);
                if (s2 > 0)
                {
                    CosPhiPhase = PcalcPhase > 0 ? PcalcPhase / s2 : 1.0;
                    IcalcPhase = ElPowerCalculator.CalculateCurrent(s2, poleCount);
                }
                else
                {
                    // If the worst phase has zero apparent power, the totals are copied so the
                    // `*Result` switch still shows sensible values.
                    PcalcPhase = Pcalc;
                    QcalcPhase = Qcalc;
                    IcalcPhase = Icalc;
                    CosPhiPhase = CosPhi;
                }
            }
            else
            {
                PcalcPhase = Pcalc;
                QcalcPhase = Qcalc;
                IcalcPhase = Icalc;
                CosPhiPhase = CosPhi;
            }
            RecalcDisbalance(poleCount);
        }
        
        /// <summary>
        /// Example: phase apparent powers 10, 8 and 5 give (10 − 5) / 10 × 100 = 50 %. The
        /// imbalance is 0 when the largest is zero.
        /// </summary>
        public void RecalcDisbalance(PhaseCountEnum poleCount)
        {
            if (poleCount == PhaseCountEnum.DividedAB)
            {
                PhaseDisbalance = 0.0;
                return;
            }
            MaxPhase_PActive(out var pmax, out var qmax);
            MinPhase_PActive(out var pmin, out var qmin);
            var max = ElPowerCalculator.Sp(pmax, qmax);
            var min = ElPowerCalculator.Sp(pmin, qmin);
            var deltaS = max - min;
            PhaseDisbalance = max > 0 ? deltaS / max * 100.0 : 0.0;
        }

        /// <summary>
        /// True only when there is no positive three-phase load and exactly one of `Pa`, `Pb` and
        /// `Pc` is non-zero within epsilon. It reads the working sums, so skipped consumers do not
        /// count.
        /// </summary>
        public bool IsOnePhaseLoad
        {
            get
            {
                if (Pabc > 0)
                    return false;
                var isAnotZero = !Pa.EqualsWithEpsilon(0);
                var IsAnotZero = !Pb.EqualsWithEpsilon(0);
                var isCnotZero = !Pc.EqualsWithEpsilon(0);

                var count = (isAnotZero ? 1 : 0) + (IsAnotZero ? 1 : 0) + (isCnotZero ? 1 : 0);
                if (count == 1)
                    return true;
                return false;
            }
        }
        
        /// <summary>
        /// A new list holding the single calculation-item image is built on each read.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum>{Prisarix.ObjectLib.WireCommon.Db.Images.CalcItem};
    }
}
