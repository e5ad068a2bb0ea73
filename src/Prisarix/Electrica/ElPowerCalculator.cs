/*
 * Computes electrical loads (installed, calculated and reactive power, current, cos phi, phase
 * balance and start current) for a network of supply objects and fiders, then saves the results on
 * the objects. CalculatePower runs two full passes, NORMAL and then EMERGENCY; each pass clears
 * the objects, walks the supply graph depth-first, recalculates the group cable trees of every
 * fider and saves the per-object maxima. Each object gets four data sets: normal and
 * tech-emergency modes, each for summer and winter. AppCalcFactory creates the data and performs
 * the non-trivial aggregation, so it must be set before any calculation runs. The IsPowerCalculate
 * flag on each object is the shared state that stops repeated work and must be reset before every
 * pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.Electrica.Calc;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.CaeFider;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;


namespace Prisarix.Electrica
{
    [Component]
    public sealed class ElPowerCalculator : CwComponent, IElPowerCalculator
    {
        public override void Initialize ()
        {
            // Registers this instance as the calculator that consumers use, so it takes effect
            // once the component is initialized.
            CaeConsumer.PowerCalculator = this;
        }

        /// <summary>
        /// Selects which storage slot and which supply set a pass uses. Emergency and Normal are
        /// aliases with the same values as EMERGENCY and NORMAL, so switch cases on the upper-case
        /// names also match them.
        /// </summary>
        public enum CalcMode
        {
            NORMAL = 0,
            EMERGENCY = 1,

            // Members the callers name beyond the ones above.
            Full = 2,
            Emergency = EMERGENCY,
            Normal = NORMAL
        }

        /// <summary>
        /// Holds the four data sets produced for one object: two modes, each for summer and winter.
        /// The constructor rejects null for every one of them, so the Get*Data methods can compare
        /// without null checks.
        /// </summary>
        public sealed class PowerCalculationResult
        {
            public IPowerCalcData NormalSummerData { get; }

            public IPowerCalcData NormalWinterData { get; }

            public IPowerCalcData TechEmergencySummerData { get; }

            public IPowerCalcData TechEmergencyWinterData { get; }

            public PowerCalculationResult(
                IPowerCalcData normalSummerData,
                IPowerCalcData normalWinterData,
                IPowerCalcData techEmergencySummerData,
                IPowerCalcData techEmergencyWinterData)
            {
                Guard.ThrowIf.Argument.IsNull(techEmergencyWinterData);
                Guard.ThrowIf.Argument.IsNull(normalWinterData);
                Guard.ThrowIf.Argument.IsNull(techEmergencySummerData);
                Guard.ThrowIf.Argument.IsNull(normalSummerData);

                this.NormalSummerData             = normalSummerData;
                this.NormalWinterData             = normalWinterData;
                this.TechEmergencySummerData      = techEmergencySummerData;
                this.TechEmergencyWinterData      = techEmergencyWinterData;
            }

            /// <summary>
            /// Picks the set with the largest calculated current. Because the comparison is strict,
            /// a tie keeps the normal set. For example, normal 12 A against tech-emergency 12 A
            /// returns normal.
            /// </summary>
            public IPowerCalcData GetMaxData()
            {
                var maxNormalData       = this.GetMaxNormalData();
                var maxTechEmergencyData = this.GetMaxTechEmergencyData();
                return maxTechEmergencyData.IcalcResult > maxNormalData.IcalcResult ? maxTechEmergencyData : maxNormalData;
            }

            /// <summary>
            /// A tie returns summer: with winter 10 A and summer 10 A, NormalSummerData is
            /// returned.
            /// </summary>
            public IPowerCalcData GetMaxNormalData() => this.NormalWinterData.IcalcResult > this.NormalSummerData.IcalcResult
                                                            ? this.NormalWinterData
                                                            : this.NormalSummerData;

            public IPowerCalcData GetMaxTechEmergencyData() => this.TechEmergencyWinterData.IcalcResult > this.TechEmergencySummerData.IcalcResult
                                                                   ? this.TechEmergencyWinterData
                                                                   : this.TechEmergencySummerData;
        }

        /// <summary>
        /// This factory creates every IPowerCalcData and does the aggregation when supply objects
        /// are involved. The per-season calculation throws if it is null, while
        /// CalculateCircleInNet only skips storing data when it is null.
        /// </summary>
        public IPowerCalcFactory AppCalcFactory { get; set; }

        /// <summary>
        /// Entry point for a full recalculation. The NORMAL pass is saved before the EMERGENCY pass
        /// starts, so the *Normal properties are already written when the second pass clears and
        /// overwrites the other slot. LinLmt fiders are handled last because they copy the finished
        /// normal results of their shell's input fiders.
        /// </summary>
        public void CalculatePower (IAcadNet net, IEnumerable<CaeFider> fiders, IEnumerable<IElSupplyObject> powerCalcObjects)
        {
            var calculationMode = CalcMode.NORMAL;
            // Both sequences are enumerated several times, so they are materialized once unless
            // they are already lists.
            var calcObjects     = powerCalcObjects as IList<IElSupplyObject> ?? powerCalcObjects.ToList();
            var fidersList      = fiders as IList<CaeFider>                  ?? fiders.ToList();
            //расчет нормального режима
            ClearData(calcObjects, calculationMode);
            foreach (var calcObject in calcObjects)
            {
                // Every root starts with an empty path. Objects reached through an earlier root
                // are already flagged and are skipped inside CalculateNet.
                CalculateNet(calcObject, new List<IElSupplyObject>(), calculationMode);
            }
            CalculateGroups(fidersList, calculationMode);
            //сохранение данных
            SaveResults(calcObjects, calculationMode);
            //расчет режима для ремонтного сечения
            calculationMode = CalcMode.EMERGENCY;
            // Resets IsPowerCalculate again. Without this, every CalculateNet call in the second
            // pass would return at once, because the first pass flagged every object it reached.
            ClearData(calcObjects, calculationMode);
            foreach (var calcObject in calcObjects)
            {
                CalculateNet(calcObject, new List<IElSupplyObject>(), calculationMode);
                // Runs right after each listed object is calculated. Objects only reached through
                // recursion are not compared here.
                CompareSectionModeResults(calcObject);
            }
            CalculateGroups(fidersList, calculationMode);
            //сохранение данных
            SaveResults(calcObjects, calculationMode);
            //Расчет линий без нагрузок, добавленных в END="лин"
            foreach (CaeFider fider in fidersList)
            {
                // Only LinLmt fiders get the copied values; CalcSectionFider repeats this check
                // anyway.
                if (fider.FiderType == DbFider.FiderTypeEnum.LinLmt)
                {
                    CalcSectionFider(fider);
                }
            }
        }

        /// <summary>
        /// When both seasons match between the two passes, the object's section calculation data is
        /// set to null, so only one set remains stored for it.
        /// </summary>
        private void CompareSectionModeResults (IPowerCalcObject calcObject)
        {
            // Сравнение нагрузок для ремонтного и нормального режима на летний и зимний период, если нагрузки совпадают, то ремонтные расчетные данные удаляются, 
            // т.к. они не будут отображаться
            if (this.IsCalculationsEquals(calcObject, PowerCalculationSeason.Summer)
             && this.IsCalculationsEquals(calcObject, PowerCalculationSeason.Winter))
            {
                calcObject.SetSectionCalculationData(null);
            }
        }

        /// <summary>
        /// Compares only the PowerCalculationMode.Normal results of the two passes for one season.
        /// Pinst and the calculated current must each differ by no more than 0.01; for example,
        /// 12.004 against 12.0 counts as equal, while 12.02 does not. It throws when either stored
        /// result is not a PcResult.
        /// </summary>
        private bool IsCalculationsEquals (IPowerCalcObject calcObject, PowerCalculationSeason season)
        {
            var emergencyResult = calcObject.GetPowerCalculation(PowerCalculationMode.Normal, season, CalcMode.EMERGENCY) as PcResult;
            var normalResult    = calcObject.GetPowerCalculation(PowerCalculationMode.Normal, season, CalcMode.NORMAL) as PcResult;
            Guard.ThrowIf.Variable.IsNull(emergencyResult);
            Guard.ThrowIf.Variable.IsNull(normalResult);
            return emergencyResult.Pinst.EqualsWithEpsilon(normalResult.Pinst, 0.01) && emergencyResult.IcalcResult.EqualsWithEpsilon(normalResult.IcalcResult, 0.01);
        }

        /// <summary>
        /// Gives a LinLmt fider the normal-mode results of the input fider of its MainOwner shell
        /// that carries the largest IcalcNormal. These values are written into the non-Normal
        /// result properties and saved immediately.
        /// </summary>
        private static void CalcSectionFider (ICaeFider secFider)
        {
            //здесь не надо много проверок, т.к нельзя закреплять линии заранее.
            if (secFider.FiderType != DbFider.FiderTypeEnum.LinLmt)
            {
                return;
            }
            IFidersShell shell = secFider.MainOwner as IFidersShell;
            if (shell == null)
            {
                return;
            }
            ICaeFider maxFider = null;
            // Strict comparison, so among input fiders with equal IcalcNormal the first one
            // enumerated wins.
            foreach (var fider in shell.InputFiders)
            {
                if (maxFider == null)
                {
                    maxFider = fider;
                }
                else if (fider.CalcResult.IcalcNormal > maxFider.CalcResult.IcalcNormal)
                {
                    maxFider = fider;
                }
            }
            IScsPwCalcResult secResult = secFider.CalcResult;
            // A shell with no input fiders zeroes every value instead of keeping stale ones.
            if (maxFider == null)
            {
                secResult.Pinst   = 0;
                secResult.Pcalc   = 0;
                secResult.Icalc   = 0;
                secResult.CosPhi  = 0;
                secResult.Istart  = 0;
                secResult.Sa      = 0;
                secResult.Sb      = 0;
                secResult.Sc      = 0;
                secResult.PhaseDisbalance = 0;
            }
            else
            {
                var result = maxFider.CalcResult;
                secResult.Pinst   = result.PinstNormal;
                secResult.Pcalc   = result.PcalcNormal;
                secResult.Icalc   = result.IcalcNormal;
                secResult.CosPhi  = result.CosPhiNormal;
                secResult.Istart  = result.IstartNormal;
                secResult.Sa      = result.SaNormal;
                secResult.Sb      = result.SbNormal;
                secResult.Sc      = result.ScNormal;
                secResult.PhaseDisbalance = result.PhaseDisbalanceNormal;
            }
            //сохраняем данные
           ((IAcadObject)secFider).SaveMe();
        }

        /// <summary>
        /// Prepares objects for one pass by clearing the flag and the storage slot that this pass
        /// fills. Any mode other than NORMAL or EMERGENCY, for example Full, throws here.
        /// </summary>
        private static void ClearData (IEnumerable<IElSupplyObject> powerCalcObjects, CalcMode calcMode)
        {
            foreach (IElSupplyObject calcObject in powerCalcObjects)
            {
                calcObject.IsPowerCalculate = false;
                switch (calcMode)
                {
                    case CalcMode.NORMAL:
                        // NORMAL results are stored through SetSectionCalculationData in
                        // CalculateNet, so that slot is the one cleared here.
                        calcObject.SetSectionCalculationData(null);
                        break;
                    case CalcMode.EMERGENCY:
                        calcObject.SetCalculationData(null);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(calcMode), calcMode, null);
                }
            }
        }

        /// <summary>
        /// Reduces each object's four data sets for the given pass to a single maximum set and
        /// copies it into CalcResult. Normal values go into the *Normal properties and everything
        /// else into the plain ones, and IsDistributionNet is overwritten by both passes. The cast
        /// to ISaveObject throws if an object does not implement it.
        /// </summary>
        private static void SaveResults (IEnumerable<IElSupplyObject> powerCalcObjects, CalcMode calculationMode)
        {
            foreach (IElSupplyObject calcObject in powerCalcObjects)
            {
                var maxData = calcObject.GetPowerCalculations(calculationMode).GetMaxCalculationData();
                var propResult = calcObject.CalcResult;
                if (calculationMode == CalcMode.NORMAL)
                {
                    propResult.PinstNormal            = maxData.Pinst;
                    propResult.PcalcNormal            = maxData.PcalcResult;
                    propResult.IcalcNormal            = maxData.IcalcResult;
                    propResult.CosPhiNormal           = maxData.CosPhiResult;
                    propResult.SaNormal               = maxData.PhaseAPrp;
                    propResult.SbNormal               = maxData.PhaseBPrp;
                    propResult.ScNormal               = maxData.PhaseCPrp;
                    propResult.PhaseDisbalanceNormal  = maxData.PhaseDisbalance;
                    propResult.IsDistributionNet      = maxData.IsDistributionNet;
                    propResult.IstartNormal           = maxData.Istart;
                }
                else
                {
                    propResult.Pinst                  = maxData.Pinst;
                    propResult.Pcalc                  = maxData.PcalcResult;
                    propResult.Icalc                  = maxData.IcalcResult;
                    propResult.CosPhi                 = maxData.CosPhiResult;
                    propResult.Sa                     = maxData.PhaseAPrp;
                    propResult.Sb                     = maxData.PhaseBPrp;
                    propResult.Sc                     = maxData.PhaseCPrp;
                    propResult.PhaseDisbalance        = maxData.PhaseDisbalance;
                    propResult.IsDistributionNet      = maxData.IsDistributionNet;
                    propResult.Istart                 = maxData.Istart;
                }
                ((ISaveObject)calcObject).Save();
            }
        }

        /// <summary>
        /// Расчет активной, реактивной нагрузки (нормального режима activeCalcSeasons) и расчетного тока для мощности, запитанной определённым фидером.
        /// </summary>
        /// <param name="calculatedMaster">Объект, для которого отображается индикатор подпитки</param>
        /// <param name="supplyCalcObjects">Объекты, подпитывающие объект</param>
        /// <param name="sectionCalcMode"></param>
        public PowerCalculationResult CalculateSupplyContributionToExistedResult (IElSupplyObject             calculatedMaster,
                                                                                  IReadOnlyList<IElSupplyObject> supplyCalcObjects,
                                                                                  CalcMode                       sectionCalcMode)
        {
            Guard.ThrowIf.Argument.IsNull(supplyCalcObjects);
            Guard.ThrowIf.Argument.IsNull(calculatedMaster);

            var consumers = new List<IConsumerData>();
            // Passes an empty consumer list and sets the recalculate flag, so each of the four
            // data sets is seeded through SetMasterData with the master's stored result for the
            // same mode and season, and only the given supply objects are added on top.
            return this.CalculatePowerData(calculatedMaster, consumers, supplyCalcObjects, sectionCalcMode, true);
        }

        /// <summary>
        /// Depth-first walk over the supply graph: supply objects are calculated before the object
        /// that consumes them, so their stored results exist when this object aggregates them.
        /// upObjects is the path from the root and is copied for each call, so sibling branches
        /// never see each other's path.
        /// </summary>
        private void CalculateNet (IElSupplyObject calcObject, ICollection<IElSupplyObject> upObjects, CalcMode sectionCalcMode)
        {
            var nextUpObjects = new List<IElSupplyObject>();
            nextUpObjects.AddRange(upObjects);
            nextUpObjects.Add(calcObject);

            // The cycle test comes before the IsPowerCalculate test because an object on the
            // current path is not flagged until its own call finishes. Example: with root A
            // supplied by B and B supplied by A, the path is [A, B], A is met again, and [A, B, A]
            // is reported.
            if (upObjects.Contains(calcObject))
            {
                //попали в кольцо, в сети, закольцованные не через ВСФ
                CalculateCircleInNet(nextUpObjects, calcObject, sectionCalcMode);
                return;
            }
            if (calcObject.IsPowerCalculate)
            {
                return;
            }
            var directConsumers = calcObject.GetConsumerData();
            // Only the EMERGENCY pass asks for the supply set of the section mode.
            bool calculateForSectionMode = sectionCalcMode == CalcMode.EMERGENCY;
            //подпитка сечением
            var supplyConsumers = calcObject.GetSupplyCalcObjects(calculateForSectionMode);
            foreach (IElSupplyObject supplyObject in supplyConsumers)
            {
                // Already-calculated supply objects are reused as they are; this also stops
                // repeated work in shared sub-branches.
                if (!supplyObject.IsPowerCalculate)
                {
                    CalculateNet(supplyObject, nextUpObjects, sectionCalcMode);
                }
            }
            var calcResult = this.CalculatePowerData(calcObject, directConsumers, supplyConsumers, sectionCalcMode);
            // The as-casts give null for any data that is not a PcResult.
            var calculationData = new PowerCalculationItems(calcResult.NormalSummerData as PcResult,
                                                      calcResult.NormalWinterData as PcResult,
                                                      calcResult.TechEmergencySummerData as PcResult,
                                                      calcResult.TechEmergencyWinterData as PcResult);
            // There is no default branch, so a mode other than the two listed stores nothing but
            // still sets the flag below.
            switch (sectionCalcMode)
            {
                case CalcMode.NORMAL:
                    calcObject.SetSectionCalculationData(calculationData);
                    break;
                case CalcMode.EMERGENCY:
                    calcObject.SetCalculationData(calculationData);
                    break;
            }
            // The flag is set only after storing, which keeps the cycle test above working for
            // objects still on the stack.
            calcObject.IsPowerCalculate = true;
        }

        /// <summary>
        /// Reports a cycle by building a warning that lists each object on the path as "owner title
        /// - object title" on its own line. When a factory is set, it also gives the repeated
        /// object fresh factory data with no consumers or supplies added, and flags it calculated
        /// so the walk stops. The outer call for the same object then continues and overwrites that
        /// data with its own result.
        /// </summary>
        private void CalculateCircleInNet (IReadOnlyList<IElSupplyObject> nextUpObjects, IElSupplyObject calcObject, CalcMode sectionCalcMode)
        {
            StringBuilder sb = new StringBuilder(WireCommonLocalizationDictionary.MessageCreateCircle.GetLocalizedString());
            foreach (IElSupplyObject item in nextUpObjects)
            {
                // Null entries in the path are skipped rather than printed.
                if (item != null)
                {
                    sb.AppendLine();
                    sb.Append($"{item.MainOwner.TitleName} - {item.TitleName}");
                }
            }
            sb.AppendLine();
            sb.Append(WireCommonLocalizationDictionary.MessageDataAreFromLastCalc.GetLocalizedString());
            if (this.AppCalcFactory != null)
            {
                var normalSummerData     = this.AppCalcFactory.CreateCalcData(
                    calcObject,
                    PowerCalculationMode.Normal,
                    PowerCalculationSeason.Summer,
                    sectionCalcMode);
                var normalWinterData     = this.AppCalcFactory.CreateCalcData(
                    calcObject,
                    PowerCalculationMode.Normal,
                    PowerCalculationSeason.Winter,
                    sectionCalcMode);
                var emergencySummerData = this.AppCalcFactory.CreateCalcData(
                    calcObject,
                    PowerCalculationMode.TechEmergency,
                    PowerCalculationSeason.Summer,
                    sectionCalcMode);
                var emergencyWinterData = this.AppCalcFactory.CreateCalcData(
                    calcObject,
                    PowerCalculationMode.TechEmergency,
                    PowerCalculationSeason.Winter,
                    sectionCalcMode);
                var calculationData = new PowerCalculationItems(
                    normalSummerData as PcResult,
                    normalWinterData as PcResult,
                    emergencySummerData as PcResult,
                    emergencyWinterData as PcResult);
                switch (sectionCalcMode)
                {
                    case CalcMode.NORMAL:
                        calcObject.SetSectionCalculationData(calculationData);
                        break;
                    case CalcMode.EMERGENCY:
                        calcObject.SetCalculationData(calculationData);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(sectionCalcMode), sectionCalcMode, null);
                }
                calcObject.IsPowerCalculate = true;
            }
            // The warning is shown whether or not a factory is set, so the user sees every cycle
            // found during a pass.
            CwPlatform.ResolveNotNull<IMessageBox>().Show(
                sb.ToString(),
                WireCommonLocalizationDictionary.MessageUserAttention.GetLocalizedString(),
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
        }

        /// <summary>
        /// Расечет потребляемой мощности и выведение всех данных в контейнер "Данные расчета"
        /// </summary>
        /// <param name="masterSupplyObject">Рассчитываемый элемент</param>
        /// <param name="consumers">потребители, подключённые к эл. оборудованию/cчётчику/фидеру/ВСФ</param>
        /// <param name="supplyCalcObjects">список оборудований/фидеров/ВСФ, которые подключены к рассчитываемому элементу </param>
        /// <returns></returns>
        private PowerCalculationResult CalculatePowerData (
            IElSupplyObject masterSupplyObject,
            List<IConsumerData> consumers,
            IReadOnlyList<IElSupplyObject> supplyCalcObjects,
            CalcMode sectionCalcMode,
            bool recalculateWithMasterSupplyObject = false)
        {
            // By default the object is calculated for itself. It is replaced only in the single
            // case handled below.
            IElSupplyObject calculationObject = masterSupplyObject;
            //если линия без нагрузки в конечной точке, то в неё необязательно добавлять нагрузку
            //для того, чтобы линия без нагрузки была такой же нагруженной, как её начальная точка.
            var masterFider = masterSupplyObject as CaeFider;
            // A LinEnd fider with no own consumers and exactly one supply object that is a
            // LinStart fider has its data created for that start fider. Consumers, supplies and
            // the master for seeding still come from the original object.
            if (masterFider != null && masterFider.FiderType == DbFider.FiderTypeEnum.LinEnd && consumers.Count == 0
                && supplyCalcObjects.Count == 1)
            {
                var starFider = supplyCalcObjects[0] as CaeFider;
                if (starFider != null && starFider.FiderType == DbFider.FiderTypeEnum.LinStart)
                {
                    calculationObject = starFider;
                }
            }

            // The four calls differ only in mode and season. Each one creates its own data object,
            // so the results do not share state.
            var normalSummerData = this.CalculatePowerData(
                calculationObject,
                PowerCalculationMode.Normal,
                PowerCalculationSeason.Summer,
                sectionCalcMode,
                masterSupplyObject, consumers, supplyCalcObjects, recalculateWithMasterSupplyObject);
            var normalWinterData = this.CalculatePowerData(
                calculationObject,
                PowerCalculationMode.Normal,
                PowerCalculationSeason.Winter,
                sectionCalcMode,
                masterSupplyObject, consumers, supplyCalcObjects, recalculateWithMasterSupplyObject);
            var emergencySummerData = this.CalculatePowerData(
                calculationObject,
                PowerCalculationMode.TechEmergency,
                PowerCalculationSeason.Summer,
                sectionCalcMode,
                masterSupplyObject, consumers, supplyCalcObjects, recalculateWithMasterSupplyObject);
            var emergencyWinterData = this.CalculatePowerData(
                calculationObject,
                PowerCalculationMode.TechEmergency,
                PowerCalculationSeason.Winter,
                sectionCalcMode,
                masterSupplyObject, consumers, supplyCalcObjects, recalculateWithMasterSupplyObject);

            return new PowerCalculationResult(
                normalSummerData,
                normalWinterData,
                emergencySummerData,
                emergencyWinterData);
        }

        /// <summary>
        /// Creates one data set for a mode and season and fills it from the consumers and supplies.
        /// It throws if AppCalcFactory is null.
        /// </summary>
        private IPowerCalcData CalculatePowerData (
            IElSupplyObject                 calculationObject,
            PowerCalculationMode            calculationMode,
            PowerCalculationSeason          season,
            CalcMode                        sectionCalculationMode,
            IPowerCalcObject                     masterSupplyObject,
            List<IConsumerData>             consumers,
            IReadOnlyList<IElSupplyObject>  supplyCalcObjects,
            bool                            recalculateWithMasterSupplyObject)
        {
            Guard.ThrowIf.Field.IsNull(this.AppCalcFactory, nameof(AppCalcFactory));
            var thisData = this.AppCalcFactory.CreateCalcData(calculationObject, calculationMode, season, sectionCalculationMode);
            // Seeding reads the master's result already stored for this mode, season and pass.
            // This is what lets CalculateSupplyContributionToExistedResult add supplies on top of
            // an existing calculation.
            if (recalculateWithMasterSupplyObject)
            {
                var masterData = masterSupplyObject.GetPowerCalculation(calculationMode, season, sectionCalculationMode) as PcResult;
                thisData.SetMasterData(masterData);
            }
            this.CalculatePowerData(thisData, consumers, supplyCalcObjects);
            return thisData;
        }

        /// <summary>
        /// Fills the distribution totals of a data set that has only direct consumers. P, Q, cos
        /// phi and current come from per-phase sums, and phase disbalance is applied last. Example:
        /// P 3 and Q 4 give S 5, and cos phi is 3 / 5 = 0.6.
        /// </summary>
        private static void CalculateDistributionPower (IPowerCalcData calcData)
        {
            //если мы распределяем потребителей без расчетов и расчетов не будет для подпитки, то
            //всю потребляемую и отдаваемую мощность потребителей запишем без учета нагрузок.
            //Это нужно, чтобы получить состав потребителей данного места учета без ограничений
            DbFider.PhaseCountEnum phaseCount = calcData.CalcObject.PhaseCount;
            var distribution = calcData.Distribution;
            // Children are accumulated first, because every sum below reads the per-phase values
            // this call fills in.
            distribution.AccumulatePower(distribution.Children, true, true);
            if (phaseCount == DbFider.PhaseCountEnum.ONE)
            {
                // Single-phase objects sum only the A, B and C phase parts; the three-phase (abc)
                // parts are not included on this branch.
                distribution.Pinst = distribution.Pa_inst + distribution.Pb_inst + distribution.Pc_inst;
                distribution.Pinst_work = distribution.Pinst - distribution.Pphase_skipped;
                distribution.Pcalc = distribution.Pa + distribution.Pb + distribution.Pc;
                distribution.Qcalc = distribution.Qa + distribution.Qb + distribution.Qc;
                // With no installed power the method returns early, leaving CosPhi and Icalc as
                // they were, so no division by a zero apparent power takes place.
                if (distribution.Pinst.EqualsWithEpsilon(0))
                {
                    return;
                }
                var p = distribution.Pa + distribution.Pb + distribution.Pc;
                var q = distribution.Qcalc;
                var s = Sp(p, q);
                // When P is not positive, cos phi is set to 1 instead of being derived.
                distribution.CosPhi = p > 0 ? p / s : 1;
                // The lower voltage is used only when the object asks for it. Otherwise the
                // standard phase voltage applies.
                var sectionUsedU = calcData.UseLowerU ? calcData.LowerU1F : VoltageData.OnePhaseVoltage;
                distribution.Icalc = CalculateCurrent(s, phaseCount, sectionUsedU);
                distribution.RecalcPowerByPhaseDisbalance(phaseCount, sectionUsedU);
            }
            else
            {
                distribution.Pinst =
                    (distribution.Pa_inst + distribution.Pb_inst + distribution.Pc_inst + distribution.Pabc_inst);
                distribution.Pinst_work = distribution.Pinst -
                                        distribution.Pphase_skipped - distribution.Pabc_skipped;
                distribution.Pcalc = distribution.Pa + distribution.Pb + distribution.Pc +
                                   distribution.Pabc;
                // Reactive power is reduced by the compensation QabcComp, so Qcalc can become
                // negative. Sp squares it, so the apparent power stays non-negative.
                distribution.Qcalc = (distribution.Qa + distribution.Qb + distribution.Qc + distribution.Qabc) -
                                   distribution.QabcComp;
                // The method continues when only compensation is present, so a pure compensation
                // load still gets a current.
                if (distribution.Pinst.EqualsWithEpsilon(0) && distribution.QabcComp.EqualsWithEpsilon(0))
                {
                    return;
                }
                var p = distribution.Pcalc;
                var q = distribution.Qcalc;
                var s = Sp(p, q);
                distribution.CosPhi = p > 0 ? p / s : 1;
                var sectionUsedU = calcData.UseLowerU ? calcData.LowerU3F : VoltageData.ThreePhaseVoltage;
                // Example with an assumed line voltage of 400 V: S = 5 gives 5 · 1000 / (400 ·
                // 1.732) ≈ 7.2 A.
                distribution.Icalc = CalculateCurrent(s, phaseCount, sectionUsedU);
                distribution.RecalcPowerByPhaseDisbalance(phaseCount, sectionUsedU);
            }
        }

        /// <summary>
        /// Runs after CalculateNet in each pass and only sets values on the group net items; it
        /// does not change the fider's own stored results.
        /// </summary>
        private void CalculateGroups (IEnumerable<CaeFider> fiders, CalcMode calculationMode)
        {
            foreach (CaeFider fider in fiders)
            {
                this.CalculateGroup(fider, calculationMode);
            }
        }

        private void CalculateGroup (CaeFider group, CalcMode calculationMode)
        {
            // Fiders without a group net are skipped.
            if (group.FiderGroupNet == null)
            {
                return;
            }
            ElGroupNetItem root = group.FiderGroupNet.RootItem as ElGroupNetItem;
            // After this the root holds the consumers of the whole tree. Its lists are cleared
            // next, so nothing is kept between passes.
            CalcNextGroupNode(root, group, calculationMode);
            root.DirectConsumers.Clear();
            root.SupplyConsumers.Clear();
            // Cable currents are filled after the tree walk because they read the Icalc values
            // that the walk has just set.
            group.FiderGroupNet.CableTable.FillCabelCurrents();
            group.OnRebuildConnNet();
        }

        /// <summary>
        /// Post-order walk: each child is fully calculated before its consumers are moved up into
        /// the parent, so every node's current covers its whole subtree.
        /// </summary>
        private void CalcNextGroupNode (ElGroupNetItem thisItem, CaeFider curFider, CalcMode calculationMode)
        {
            // Lists are cleared first so that consumers from an earlier pass are not counted
            // twice.
            thisItem.ClearConsumers();
            foreach (ElGroupNetItem item in thisItem.Children.OfType<ElGroupNetItem>())
            {
                this.CalcNextGroupNode(item, curFider, calculationMode);
                // Direct consumers are merged without duplicates, while supply objects are
                // appended as they are. The child lists are emptied afterwards, so each consumer
                // lives only at the level currently being calculated.
                ConsumerData<ConsumerDataContainer>.AddUniqRange(thisItem.DirectConsumers, item.DirectConsumers);
                thisItem.SupplyConsumers.AddRange(item.SupplyConsumers);
                item.DirectConsumers.Clear();
                item.SupplyConsumers.Clear();
            }
            this.CalcThisGroupNode(thisItem, curFider, calculationMode);
        }

        /// <summary>
        /// Calculates one group node from its collected consumers plus its own, using the fider as
        /// the calculation object, and keeps the maximum of the four data sets. Cables also get
        /// their impedance and working voltage.
        /// </summary>
        private void CalcThisGroupNode (ElGroupNetItem thisItem, CaeFider curFider, CalcMode calculationMode)
        {
            thisItem.AddOwnConsumers(curFider);
            var sectionData = this.CalculatePowerData(curFider, thisItem.DirectConsumers, thisItem.SupplyConsumers, calculationMode).GetMaxData();
            // The *Normal fields are written only in the NORMAL pass, while Icalc and CosPhi are
            // overwritten by every pass; after the EMERGENCY pass they therefore hold emergency
            // values.
            if (calculationMode == CalcMode.NORMAL)
            {
                thisItem.IcalcNormal = sectionData.IcalcResult;
                thisItem.CosPhiNormal = sectionData.CosPhiResult;
            }
            thisItem.Icalc = sectionData.IcalcResult;
            thisItem.CosPhi = sectionData.CosPhiResult;
            //дополнительная обработка только для групповых кабелей
            var cable = thisItem as ElGroupCable;
            if (cable == null)
            {
                return;
            }
            // A cable with no cable data gets a zero voltage drop, and its resistance fields are
            // left unchanged.
            if (cable.WireCable == null)
            {
                cable.dUthis = 0;
                return;
            }
            //расчетное сопротивление R1_calc вычисляем с учетом количества кабелей в одной параллели
            var cableR = cable.WireCable.R1_Safe;
            var cableX = cable.WireCable.X1_Safe;
            var parallelCount = cable.ParallelCableNumber;
            // Parallel cables divide the impedance. For example, R1 0.5 with 2 parallel cables
            // gives 0.25.
            if (parallelCount > 1)
            {
                cableR /= parallelCount;
                cableX /= parallelCount;
            }
            // Negative values are clamped to zero, so later voltage-drop use never sees a negative
            // impedance.
            if (cableX <= 0)
            {
                cableX = 0;
            }
            if (cableR <= 0)
            {
                cableR = 0;
            }
            cable.CableR = cableR;
            cable.CableX = cableX;
            cable.IsOnePhaseLoad = sectionData.IsOnePhaseLoad;
            //рассчитать падение напряжения на конкретном кабеле
            var Uf = VoltageData.U220;
            var Ul = VoltageData.U380;
            if (((IElSupplyObject)curFider).UseLowerU)
            {
                Uf = ((IElSupplyObject)curFider).LowerU1F;
                Ul = ((IElSupplyObject)curFider).LowerU3F;
            }
            // Single-phase loads use the phase voltage and other loads the line voltage; both come
            // from the fider when it uses the lower voltage.
            cable.WorkDeltaU = sectionData.IsOnePhaseLoad ? Uf : Ul;
        }

        /// <summary>
        /// Fills one data set. Every direct consumer gets its currents, the largest start current
        /// and the maximum consumer are tracked, and the power is then summed directly or handed to
        /// the factory.
        /// </summary>
        private void CalculatePowerData (IPowerCalcData thisData,
                                         List<IConsumerData> directConsumers,
                                         IReadOnlyList<IElSupplyObject> supplyConsumers)
        {
            //признак подпитки контрагента для сечения ремонтного режима
            var isSupp = false;
            foreach (IConsumerData consumer in directConsumers)
            {
                // A single supplying consumer is enough to send the whole set through the
                // factory's CalculatePower instead of the plain distribution sum.
                if (consumer.IsSupply)
                {
                    isSupp = true;
                }
                //произведем расчет тока потребителя и добавим данные в характерные потребители
                //расчет тока, Inom для первого попавшегося потр., который дал макс. ток
                this.CalcConsumer(consumer);
                // Keeps the largest start current. A consumer whose Kstart is 1 or less keeps
                // whatever Istart it already had.
                if (thisData.Istart < consumer.Istart)
                {
                    thisData.Istart = consumer.Istart;
                }
                //макс потребитель + однфазка
                thisData.SetMaxConsumer(consumer);
            }
            // A pure distribution case: no supply objects and no supplying consumers.
            if (supplyConsumers.Count == 0 && !isSupp)
            {
                //нет подключенных ВСФ и объектов эл. сети - только потребители
                thisData.InitDistribution();
                foreach (IConsumerData consumer in directConsumers)
                {
                    thisData.Distribution.AddConsumer(consumer);
                }
                this.AppCalcFactory.CheckReservedEquipment(thisData.Distribution);
                CalculateDistributionPower(thisData);
                // The distribution totals are copied into the data set only after
                // CalculateDistributionPower has run, so SetDataFrom sees finished values.
                thisData.SetDataFrom(thisData.Distribution);
                thisData.IsDistributionNet = true;
            }
            else
            {
                this.AppCalcFactory.CalculatePower(thisData, directConsumers, supplyConsumers);
                thisData.IsDistributionNet = false;
            }
            // The maximum-consumer check runs in both branches.
            this.AppCalcFactory.CheckMaxConsumer(thisData);
        }

        #region Расчет электрической мощности для "листочка расчетных данных" и "настройки состава и объема расчетов"

        /// <summary>
        /// Расчет тока потребителя
        /// </summary>
        /// <param name="consumer">потребитель</param>
        public void CalcConsumer(IConsumerData consumer)
        {
            // Uses the consumer's own nominal power.
            this.CalcConsumer(consumer, consumer.Pnom);
        }

        #region Расчет нагрузки потребителя

        /// <summary>
        /// Sets Inom from the power divided by efficiency. Q comes from tan phi when Pnom is
        /// positive; otherwise the nominal reactive power is used. Example: Pnom 10, Kpd 0.9 and
        /// TgPhi 0.75 give P ≈ 11.11, Q ≈ 8.33 and S ≈ 13.89.
        /// </summary>
        public void CalcConsumer(IConsumerData consumer, double Pnom)
        {
            var P = Pnom / consumer.Kpd;

            var Q = Pnom > 0 ? Pnom * consumer.TgPhi / consumer.Kpd : consumer.Qnom;
            // Phase value 0 is treated as three-phase, and every other value as single-phase.
            // Current is computed at the default voltage, because no voltage is passed.
            consumer.Inom = CalculateCurrent(Sp(P, Q), (int)consumer.Phase == 0 ? DbFider.PhaseCountEnum.THREE : DbFider.PhaseCountEnum.ONE);
            //дополнительно рассчитаем пусковой ток здесь для удобства, т.к. потребителя пересчиывают 1 раз
            //при пересчете группового кабеля
            if (consumer.Kstart > 1)
            {
                consumer.Istart = consumer.Inom * consumer.Kstart;
            }
        }

        #endregion

        /// <summary>
        /// Вычисление расчетного (номинального) тока
        /// </summary>
        /// <param name="PhaseCount">Количество фаз</param>
        /// <param name="Pnom">Номинальная мощность</param>
        /// <param name="CosPhi">Косинус фи</param>
        /// <param name="KPD">Кпд</param>
        /// <returns>Расчетный(номинальный) ток</returns>
        double IElPowerCalculator.CalcINom (double Pnom, DbFider.PhaseCountEnum PhaseCount, double CosPhi, double KPD)
        {
            // Efficiency is clamped into (0, 1]: zero, negative and values above 1 all become 1.
            // Example: Pnom 5, cos phi 0.8 and KPD 1.2 give S = 5 / 1 / 0.8 = 6.25.
            if (KPD <= 0)
            {
                KPD = 1;
            }
            if (KPD > 1)
            {
                KPD = 1;
            }
            return CalculateCurrent(Pnom / KPD / CosPhi, PhaseCount);
        }

        /// <summary>
        /// Расчет токовых нагрузок по активной и реактивной мощности.
        /// Фаза предполагается симметричной.
        /// U рассчитывается по U линейному (  /Sqrt(3) ).
        /// </summary>
        /// <param name="Sp">полная мощность = Sqrt(P^2 + Q^2)</param>
        /// <param name="poleCount">Количество фаз (1ф or 3ф)</param>
        /// <returns>Расчетный ток в Амперах</returns>
        public static double CalculateCurrent (double Sp, DbFider.PhaseCountEnum poleCount, double usingU = 0)
        {
            // Power is multiplied by 1000 before dividing by volts, so Sp is taken in kilo-units
            // and the result is in amperes. A usingU of about zero selects the default voltage.
            double Uf;
            if (poleCount == DbFider.PhaseCountEnum.ONE)
            {
                Uf = usingU.EqualsWithEpsilon(0) ? VoltageData.OnePhaseVoltage : usingU;
                //На сборных шинах токовые нагрузки    активная  и реактивная мощности
                return Sp * 1000 / Uf;
            }
            var Ul = usingU.EqualsWithEpsilon(0) ? VoltageData.ThreePhaseVoltage : usingU;
            // Three-phase uses the line voltage times sqrt 3. Example: 10 at 400 V gives 10000 /
            // 692.8 ≈ 14.4 A.
            return Sp * 1000 / (Ul * Math.Sqrt(3.0));
        }

        /// <summary>
        /// Apparent power from active and reactive power. The sign of q does not matter, because it
        /// is squared.
        /// </summary>
        public static double Sp (double p, double q) => Math.Sqrt(p * p + q * q);

        #endregion
    }
}
