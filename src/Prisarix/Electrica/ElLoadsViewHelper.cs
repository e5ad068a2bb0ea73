/*
 * Builds the rows of a loads-view summary from one calculated PcData. The rows cover either a
 * short heaviest-mode header with the final result, or a three-stage breakdown: phase imbalance,
 * most powerful consumer and the resulting criterion. GetCalcSummary runs the stages in order. It
 * passes the criterion and apparent power chosen by the imbalance stage into the consumer stage,
 * then both criteria into the final stage. Rows are generic, so any ILoadsViewRecord with a
 * parameterless constructor can be filled, and optional record interfaces receive extra nameplate
 * values. The helper also finds a feeder's enclosing board for labels and collapses per-season
 * results to one record per mode when no equipment works seasonally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Common.Guard;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Electrica.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
    internal static class ElLoadsViewHelper
    {
        /// <summary>
        /// Returns exactly two rows: a magenta title row with the heaviest-mode caption and the
        /// mode title on a second line, then the final result row. An unsupported mode or season
        /// throws from GetCalculationModeTitle.
        /// </summary>
        public static List<TRecord> GetCalcTotalSummary<TRecord>(PcData data, PowerCalculationMode calculationMode,
            PowerCalculationSeason season, bool useSeasonality) where TRecord : class, ILoadsViewRecord, new()
        {
            var records = new List<TRecord>();
            records.Add(new TRecord
            {
                Name = ElectricaCoreLocalizationDictionary.НаиболееТяжелыйРежим.GetLocalizedString() + "\n" +
                       GetCalculationModeTitle(calculationMode, season, useSeasonality),
                RecordColor = CwColors.Magenta
            });
            records.Add(GetCalcResultRecord<TRecord>(data, ElectricaCoreLocalizationDictionary.ИтоговыйРезультат.GetLocalizedString()));
            return records;
        }

        /// <summary>
        /// The localized mode strings are format patterns whose {0} receives the season suffix.
        /// With seasonality off the suffix is empty and the season is never checked, so an unmapped
        /// season only throws when useSeasonality is true. Any mode other than the two handled
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetCalculationModeTitle(PowerCalculationMode calculationMode, PowerCalculationSeason season,
            bool useSeasonality)
        {
            string seasonName = string.Empty;
            if (useSeasonality)
            {
                string seasonTitle = GetCalculationSeasonTitle(season);
                // The emptiness check stops an empty localized title from producing a bare " ()"
                // in the caption.
                seasonName = string.IsNullOrEmpty(seasonTitle) ? string.Empty : $" ({seasonTitle})";
            }

            switch (calculationMode)
            {
                case PowerCalculationMode.NormalTechnologicalMode:
                    return string.Format(ElectricaCoreLocalizationDictionary.НормальныйТехнологическийРежим.GetLocalizedString(), seasonName);
                case PowerCalculationMode.TechnologicalAccidentMode:
                    return string.Format(ElectricaCoreLocalizationDictionary.РежимТехнологическойАварии.GetLocalizedString(), seasonName);
                default:
                    throw new ArgumentOutOfRangeException(nameof(calculationMode), calculationMode, null);
            }
        }

        /// <summary>
        /// Only Summer and Winter are mapped; any other value throws instead of producing an
        /// untitled row.
        /// </summary>
        public static string GetCalculationSeasonTitle(PowerCalculationSeason season)
        {
            string seasonTitle;
            switch (season)
            {
                case PowerCalculationSeason.Summer:
                    seasonTitle = ElectricaCoreLocalizationDictionary.Summer.GetLocalizedString();
                    break;
                case PowerCalculationSeason.Winter:
                    seasonTitle = ElectricaCoreLocalizationDictionary.Winter.GetLocalizedString();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(season), season, null);
            }
            return seasonTitle;
        }

        /// <summary>
        /// The call order matters. GetMaxConsumer compares the consumer's apparent power against
        /// the disbSp set by GetPhaseDisbalance, and GetFinalCriterion needs both criteria produced
        /// before it.
        /// </summary>
        public static List<TRecord> GetCalcSummary<TRecord>(PcData data) where TRecord : class, ILoadsViewRecord, new()
        {
            var rs = new List<TRecord>();
            CalcCriterion disbCriterion;
            double disbSp;
            rs.AddRange(GetPhaseDisbalance<TRecord>(data, out disbCriterion, out disbSp));

            CalcCriterion maxConsumerCriterion;
            rs.AddRange(GetMaxConsumer<TRecord>(data, disbCriterion, disbSp, out maxConsumerCriterion));
            
            rs.AddRange(GetFinalCriterion<TRecord>(data, disbCriterion, maxConsumerCriterion));
            return rs;
        }

        /// <summary>
        /// For a single-pole feeder no rows are emitted; the criterion is DirectCalc and the
        /// apparent power comes from the overall Pcalc and Qcalc. Otherwise it lists one row per
        /// phase and picks the criterion by comparing PhaseDisbalancePrp with MaxPhaseDisbalance.
        /// </summary>
        private static List<TRecord> GetPhaseDisbalance<TRecord>(PcData data, out CalcCriterion calcCriterion,
            out double phaseDisbSp) where TRecord : class, ILoadsViewRecord, new()
        {
            calcCriterion = CalcCriterion.Default;
            phaseDisbSp = 0.0;
            var records = new List<TRecord>();
            if (data.PoleCount == DbFider.PhaseCountEnum.ONE)
            {
                calcCriterion = CalcCriterion.DirectCalc;
                phaseDisbSp = ElPowerCalculator.Sp(data.Pcalc, data.Qcalc);
                return records;
            }

            // An unnamed record separates this block from whatever precedes it; the other stages
            // start the same way.
            records.Add(new TRecord());
            records.Add(new TRecord {Name = ElectricaCalcLocalizationDictionary.Неравномерность_нагрузки.GetLocalizedString(), RecordColor = CwColors.Green});
            // Each phase gets a third of the three-phase load plus its own single-phase load. For
            // example, Pabc = 9 and Pa = 2 give Pp = 5.
            var phaseARecord = new TRecord
            {
                Name = string.Format(ElectricaCoreLocalizationDictionary.Sa__0_кВА_Ia__1_А.GetLocalizedString(), data.SaPrp.ToInvariantString(), data.PhaseAPrp.ToInvariantString()),
                Ip = data.PhaseAPrp,
                Pp = data.Pabc/3.0 + data.Pa,
                Qp = data.Qabc/3.0 + data.Qa,
                Phase = ElPhaseEnum.A
            };
            // Because of the Pp > 0 guard, a phase with no active load shows cos φ 0, even though
            // the CosPhi helper itself would return 1 for that input.
            phaseARecord.CosPhi = phaseARecord.Pp > 0.0 ? CosPhi(phaseARecord.Pp, phaseARecord.Qp) : 0.0;
            records.Add(phaseARecord);
            var phaseBRecord = new TRecord
            {
                Name = string.Format(ElectricaCoreLocalizationDictionary.Sb__0_кВА_Ib__1_А.GetLocalizedString(), data.SbPrp.ToInvariantString(), data.PhaseBPrp.ToInvariantString()),
                Ip = data.PhaseBPrp,
                Pp = data.Pabc/3.0 + data.Pb,
                Qp = data.Qabc/3.0 + data.Qb,
                Phase = ElPhaseEnum.B
            };
            phaseBRecord.CosPhi = phaseBRecord.Pp > 0.0 ? CosPhi(phaseBRecord.Pp, phaseBRecord.Qp) : 0.0;
            records.Add(phaseBRecord);
            var phaseCRecord = new TRecord
            {
                Name = string.Format(ElectricaCoreLocalizationDictionary.Sc__0_кВА_Ic__1_А.GetLocalizedString(), data.ScPrp.ToInvariantString(), data.PhaseCPrp.ToInvariantString()),
                Ip = data.PhaseCPrp,
                Pp = data.Pabc/3.0 + data.Pc,
                Qp = data.Qabc/3.0 + data.Qc,
                Phase = ElPhaseEnum.C
            };
            phaseCRecord.CosPhi = phaseCRecord.Pp > 0.0 ? CosPhi(phaseCRecord.Pp, phaseCRecord.Qp) : 0.0;
            records.Add(phaseCRecord);
            records.Add(new TRecord
            {
                Name = string.Format(ElectricaCoreLocalizationDictionary.___0____Макс_доп___1___.GetLocalizedString(), data.PhaseDisbalancePrp.ToInvariantString(), data.MaxPhaseDisbalance.ToInvariantString())
            });

            // The last record is the imbalance line just added; its name gets the above-limit or
            // within-limit suffix below.
            TRecord record = records.Last();
            // Equality counts as reaching the limit: an imbalance exactly equal to
            // MaxPhaseDisbalance switches the result to the most loaded phase values.
            if (data.PhaseDisbalancePrp >= data.MaxPhaseDisbalance)
            {
                record.Name += " " + ElectricaCoreLocalizationDictionary.____Макс_доп_.GetLocalizedString();
                records.Add(new TRecord
                {
                    Name = ElectricaCoreLocalizationDictionary.ОпределяющийКритерий.GetLocalizedString() + ": " + ElectricaCoreLocalizationDictionary.НаиболееЗагруженнаяФаза.GetLocalizedString()
                });
                records.Add(new TRecord
                {
                    Name = CaeProjectLocalizationDictionary.cosPhi.GetLocalizedString(),
                    CosPhi = data.CosPhiPhase,
                    Ip = data.IcalcPhase,
                    Pp = data.PcalcPhase,
                    Qp = data.QcalcPhase,
                    RecordColor = CwColors.Green
                });

                calcCriterion = CalcCriterion.MostLoadedPhase;
                // The returned apparent power follows the chosen criterion. GetMaxConsumer
                // therefore compares the consumer with the most loaded phase here, and with the
                // whole calculated load in the else branch.
                phaseDisbSp = ElPowerCalculator.Sp(data.PcalcPhase, data.QcalcPhase);
            }
            else
            {
                record.Name += " " + ElectricaCoreLocalizationDictionary.___Макс_доп_.GetLocalizedString();
                records.Add(new TRecord { Name = ElectricaCoreLocalizationDictionary.ОпределяющийКритерий.GetLocalizedString() + ": " + ElectricaCoreLocalizationDictionary.ПрямойРасчет.GetLocalizedString() });
                records.Add(new TRecord
                {
                    Name = CaeProjectLocalizationDictionary.cosPhi.GetLocalizedString(),
                    CosPhi = data.CosPhi,
                    Ip = data.Icalc,
                    Pp = data.Pcalc,
                    Qp = data.Qcalc,
                    RecordColor = CwColors.Green
                });

                calcCriterion = CalcCriterion.DirectCalc;
                phaseDisbSp = ElPowerCalculator.Sp(data.Pcalc, data.Qcalc);
            }
            return records;
        }

        /// <summary>
        /// The returned criterion depends only on data.CalcOnMaxConsumer. The Sр versus SmaxЭп
        /// comparison and disbCrit only change the text of the rows.
        /// </summary>
        private static List<TRecord> GetMaxConsumer<TRecord>(PcData data, CalcCriterion disbCrit, double disbSp,
            out CalcCriterion calcCriterion) where TRecord : class, ILoadsViewRecord, new()
        {
            var records = new List<TRecord>
            {
                new TRecord(),
                new TRecord {Name = ElectricaCoreLocalizationDictionary.НаиболееМощныйЭП.GetLocalizedString(), RecordColor = CwColors.Green}
            };
            calcCriterion = CalcCriterion.Default;
            // If MaxConsumer is null or not an ElConsumerData, a single "no consumers" row ends
            // the block and the criterion stays Default. GetFinalCriterion then reports the
            // imbalance criterion.
            var consumer = data.MaxConsumer as ElConsumerData;
            var boldRecord = new TRecord();
            if (consumer == null)
            {
                boldRecord.Name = PlatformLocalizationDictionary.Нет_потребителей.GetLocalizedString();
                records.Add(boldRecord);
                return records;
            }

            // The name comes from the first available source: the tech equipment name and label,
            // then the referenced object's database name, then the consumer's own name.
            if (consumer.TechEquip != null)
            {
                boldRecord.Name = $"{consumer.TechEquip.NameTe} {consumer.TechEquip.Label}";
            }
            else if (consumer.ConsumerObject != null)
            {
                boldRecord.Name = consumer.ConsumerObject.DbRef.DbName;
            }
            else
            {
                boldRecord.Name = consumer.Name;
            }

            // Nominal power is divided by efficiency to get input power; a non-positive Kpd leaves
            // Pnom unchanged and avoids dividing by zero. For example, Pnom 10 with Kpd 0.8 gives
            // 12.5.
            double pnom = consumer.Kpd > 0.0 ? consumer.Pnom/consumer.Kpd : consumer.Pnom;
            // Reactive power is derived from tan φ when there is active power, otherwise the
            // stored Qnom is used. Continuing the example, TgPhi 0.75 gives 9.375, shown as 9.38
            // after rounding.
            double qnom = pnom > 0.0 ? pnom*consumer.TgPhi : consumer.Qnom;

            boldRecord.Pp = Math.Round(pnom, 2);
            boldRecord.Ip = Math.Round(consumer.Inom, 2);
            boldRecord.CosPhi = Math.Round(consumer.CosPhi, 2);
            boldRecord.Phase = consumer.Phase;
            boldRecord.Qp = Math.Round(qnom, 2);

            // On a two-pole feeder, a consumer tied to one phase rather than all is flagged
            // IsTriple. Its apparent power is then tripled for the comparison below.
            if (data.PoleCount == DbFider.PhaseCountEnum.Double && consumer.Phase != ElPhaseEnum.All)
            {
                boldRecord.IsTriple = true;
            }

            // The optional record interfaces receive the raw Pnom, not the efficiency-adjusted
            // value shown in Pp.
            var spBoldRecord = boldRecord as ISpLoadsViewRecord;
            if (spBoldRecord != null)
            {
                spBoldRecord.Pnom = consumer.Pnom;
            }
            var rtmBoldRecord = boldRecord as IRtmLoadsViewRecord;
            if (rtmBoldRecord != null)
            {
                rtmBoldRecord.Ps = consumer.Pnom;
            }

            records.Add(boldRecord);

            // Both powers in this comparison use unrounded values; rounding applies only to the
            // displayed text.
            double sdisb = disbSp;
            double smx = ElPowerCalculator.Sp(pnom, qnom);
            if (boldRecord.IsTriple)
            {
                // A single-phase consumer of 5 kVA on a two-pole feeder is compared as 15 kVA.
                smx = smx * 3;
            }

            // Sр greater than or equal to SmaxЭп selects the first wording; a tie counts in favour
            // of the calculated load.
            records.Add(new TRecord
            {
                Name = string.Format(ElectricaCoreLocalizationDictionary.Sр__0_КВА_SmaxЭп__1_КВА_.GetLocalizedString(),
                    Math.Round(sdisb, 2).ToInvariantString(), Math.Round(smx, 2).ToInvariantString()) + " " +
                    ((sdisb >= smx) ? ElectricaCoreLocalizationDictionary.Sр__SmaxЭп.GetLocalizedString() : ElectricaCoreLocalizationDictionary.Sр_SmaxЭп.GetLocalizedString())
            });
            // The label names the most loaded phase only when the imbalance stage chose it;
            // otherwise it names the calculated load.
            string name = (disbCrit == CalcCriterion.MostLoadedPhase) ? ElectricaCoreLocalizationDictionary.НаиболееЗагруженнаяФаза.GetLocalizedString() : ElectricaCoreLocalizationDictionary.РасчетнаяНагрузка.GetLocalizedString();
            records.Add(new TRecord
            {
                Name = ElectricaCoreLocalizationDictionary.ОпределяющийКритерий.GetLocalizedString() + ": " + ((data.CalcOnMaxConsumer) ? ElectricaCoreLocalizationDictionary.НаиболееМощныйЭП.GetLocalizedString() : name)
            });
            // A false CalcOnMaxConsumer always yields DisbalancedLoad here, whatever the
            // comparison above showed.
            calcCriterion = ((data.CalcOnMaxConsumer) ? CalcCriterion.MostPowerfulConsumer : CalcCriterion.DisbalancedLoad);

            return records;
        }

        /// <summary>
        /// MostPowerfulConsumer overrides the imbalance criterion; otherwise the imbalance stage's
        /// MostLoadedPhase or DirectCalc is reported. The caption shows the enum's string value
        /// from EnumManager.
        /// </summary>
        private static List<TRecord> GetFinalCriterion<TRecord>(PcData data, CalcCriterion disbCriterion,
            CalcCriterion maxConsCriterion) where TRecord : class, ILoadsViewRecord, new()
        {
            CalcCriterion crit = disbCriterion;
            if (maxConsCriterion == CalcCriterion.MostPowerfulConsumer)
            {
                crit = maxConsCriterion;
            }

            var records = new List<TRecord>
            {
                new TRecord(),
                new TRecord { Name = ElectricaCoreLocalizationDictionary.РезультатОпределяющийКритерий.GetLocalizedString() + " \"" + EnumManager.GetStringValue(typeof (CalcCriterion), crit) + "\"", RecordColor = CwColors.Black }
            };
            // Only NormalTechnologicalMode selects the normal total caption; every other
            // ReportCalculationMode gets the accident caption.
            string modeName = data.ReportCalculationMode == PowerCalculationMode.NormalTechnologicalMode ? ElectricaCoreLocalizationDictionary.ИтогоНормальныйТехнологическийРежим.GetLocalizedString() : ElectricaCoreLocalizationDictionary.ИтогоРежимТехнологическойАварии.GetLocalizedString();
            records.Add(GetCalcResultRecord<TRecord>(data, modeName));
            records.Add(new TRecord());
            return records;
        } 

        /// <summary>
        /// Always uses the *Result fields of data, so the final row is the same whichever criterion
        /// path was taken.
        /// </summary>
        private static TRecord GetCalcResultRecord<TRecord>(PcData data, string name) where TRecord : class, ILoadsViewRecord, new()
        {
            return new TRecord
            {
                Name = name, 
                CosPhi = data.CosPhiResult, 
                Ip = data.IcalcResult, 
                Pp = data.PcalcResult, 
                Qp = data.QcalcResult, 
                RecordColor = CwColors.Green
            };
        }

        /// <summary>
        /// A non-positive p returns 1 instead of dividing; within this class it is only called with
        /// p &gt; 0.
        /// </summary>
        private static double CosPhi(double p, double q)
        {
            if (p <= 0.0)
            {
                return 1.0;
            }
            return p/ElPowerCalculator.Sp(p, q);
        }

        /// <summary>
        /// Returns the complex board when the feeder's board sits in one, otherwise the board, or
        /// null when the feeder's parent is not an ElBoard. fider must not be null because it is
        /// dereferenced directly.
        /// </summary>
        [CanBeNull]
        public static IShell GetUpperBoard(ElFider fider)
        {
            var board = fider.ParentObject as ElBoard;
            var complexBoard = board?.ParentObject as ElComplexBoard;
            return complexBoard != null ? (IShell) complexBoard : board;
        }

        /// <summary>
        /// Performs the same lookup as GetUpperBoard but tolerates a null feeder. Comment and label
        /// are joined and trimmed, so a missing part leaves no stray space. The result is an empty
        /// string when no board is found.
        /// </summary>
        public static string CalcObjectLabel(ElFider fider)
        {
            string label = string.Empty;
            if (fider != null)
            {
                var board = fider.ParentObject as ElBoard;
                var complexBoard = board?.ParentObject as ElComplexBoard;
                var calcObject = complexBoard != null ? (IShell) complexBoard : board;
                if (calcObject != null)
                {
                    label = (calcObject.ShellComment + " " + calcObject.Label).Trim();
                }
            }
            return label;
        }

        /// <summary>
        /// Returns data unchanged with splitBySeasons true in three cases: the list is empty, the
        /// selector returns null for any entry, or any consumer's tech equipment has a seasonality
        /// other than Continuously. Null consumers and consumers without tech equipment do not
        /// force the split. Only when all checks pass is the list reduced.
        /// </summary>
        public static IReadOnlyList<PcData> UniteBySeasonIfNeed(IReadOnlyList<PcData> data, 
            Func<PcData, IEnumerable<ElConsumerData>> consumerDataSelector, out bool splitBySeasons)
        {
            Guard.ThrowIf.Argument.IsNull(consumerDataSelector, nameof(consumerDataSelector));
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            if (data.IsEmpty())
            {
                splitBySeasons = true;
                return data; 
            }

            foreach (var pcData in data)
            {
                var consumerDatas = consumerDataSelector(pcData);
                if (consumerDatas == null)
                {
                    splitBySeasons = true;    
                    return data;
                }
                
                foreach (var consumerData in consumerDatas)
                {
                    if (consumerData?.TechEquip != null && consumerData.TechEquip.WorkSeasonality != WorkSeasonality.Continuously)
                    {
                        splitBySeasons = true;
                        return data;
                    }
                }
            }

            splitBySeasons = false;
            // если хотя бы одно ТО имеет сезонность потребления, то расчёт сезонный, и нельзя объединять результаты сезонов
            // если сезонность не учитывается, то объединяем итоги нефункционирования и функционирования
            return UniteBySeason(data);
        }

        /// <summary>
        /// Keeps one record per mode, normal first, then accident, and drops the other season's
        /// duplicates. The result holds at most two entries, and a mode absent from the input is
        /// simply missing.
        /// </summary>
        private static IReadOnlyList<PcData> UniteBySeason(IReadOnlyList<PcData> orderedData)
        {
            var list = new List<PcData>(2);
            // FirstOrDefault takes the earliest match, so which season's record survives depends
            // on the order of the input list.
            PcData night = orderedData.FirstOrDefault(d => d.PowerCalculationMode == PowerCalculationMode.NormalTechnologicalMode);
            PcData day = orderedData.FirstOrDefault(d => d.PowerCalculationMode == PowerCalculationMode.TechnologicalAccidentMode);
            if (night != null)
            {
                list.Add(night);
            }
            if (day != null)
            {
                list.Add(day);
            }
            return list;
        }
    }
}
