/*
 * Builds and runs electrical power-load calculations, both for supply objects in the model and for
 * standalone sets of technical equipment. CreateCalcData wraps an object in a PcData that carries
 * building parameters taken from its owning shell. CalculatePower then picks the SP, RTM or TEP
 * method from the project settings. Each method initialises the PcData, gathers the results and
 * maximum consumers of already-calculated supply consumers, adds the direct consumers, collects
 * child data and computes. CheckMaxConsumer can afterwards replace the totals with the figures of
 * a single dominant consumer. The equipment overload builds its own PcData with no calc object and
 * runs the same pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Net;
using Prisarix.Electrica.Calc.Enums;
using Prisarix.Electrica.Calc.PcCalc;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.CAE;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.UI;
using Prisarix.SCS;
using Prisarix.SP130;
using Prisarix.Utils;
using Prisarix.Studio.Tree;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc
{
	/// <summary>
	/// Класс создает и выполняет расчет мощности по ESN.
	/// </summary>
	[Component]
    public sealed class EsnPowerCalcFactory : CwComponent, IEsnPowerCalcFactory
	{
		/// <summary>
		/// The calculation method is read from these settings on every CalculatePower call, so a
		/// change to the project mode applies to the next calculation.
		/// </summary>
		private readonly IProjectSettingService _projectSettingService;
		private readonly IElPowerCalculator _elPowerCalculator;
        private readonly IAcadNetFactory _netFactory;

        public EsnPowerCalcFactory(IProjectSettingService projectSettingService,
            IElPowerCalculator elPowerCalculator, IAcadNetFactory netFactory)
		{
            Guard.ThrowIf.Argument.IsNull(projectSettingService, nameof(projectSettingService));
            Guard.ThrowIf.Argument.IsNull(elPowerCalculator, nameof(elPowerCalculator));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _projectSettingService = projectSettingService;
			_elPowerCalculator = elPowerCalculator;
            _netFactory = netFactory;
		}

		#region Методы

        /// <summary>
        /// Инициализация.
        /// </summary>
        public override void Initialize()
        {
            // Registers this instance as the calculator's AppCalcFactory; this class does not set
            // that link anywhere else.
            _elPowerCalculator.AppCalcFactory = this;
        }

        /// <summary>
        /// Создает расчетный объект
        /// </summary>
        /// <param name="calcObject">Объект данных</param>
        /// <param name="calcMode">Режим расчета</param>
        /// <param name="season">Сезон</param>
        /// <param name="sectionCalcMode">Режим расчета сечения</param>
        /// <returns>Экземпляр IPowerCalcData</returns>
        public IPowerCalcData CreateCalcData(IElSupplyObject calcObject, PowerCalculationMode calcMode, PowerCalculationSeason season,
            ElPowerCalculator.CalcMode sectionCalcMode)
        {
            // Defaults apply when the object is not a CaeFider owned by an ISpShell: no building
            // type, no table-11 type, and a demand coefficient of 1.
            var bt11 = SpBuildingT11.NOT_SET;
            var buildingType = BuildingTypeEnum.None;
            double ntpKc = 1;

            // Only a CaeFider whose MainOwner is an ISpShell supplies building data; every other
            // object, including null, keeps the defaults.
            var shell = calcObject is CaeFider aFider ? aFider.MainOwner as ISpShell : null;

            if (shell != null)
            {
                bt11 = shell.BuildingT11;
                buildingType = shell.BuildingType;
                ntpKc = shell.NtpKc;
            }

            return new PcData(calcObject, bt11, buildingType, ntpKc, calcMode, season, sectionCalcMode);
        }

		/// <summary>
        /// Проверяет расчет по максимальному потребителю.
		/// </summary>
        public void CheckMaxConsumer(IPowerCalcData thisData)
        {
            Guard.ThrowIf.Argument.IsNull(thisData, nameof(thisData));

            // Without a maximum consumer there is nothing to compare, so the totals stay as
            // calculated.
            if (thisData.MaxConsumer == null)
                return;

            // A missing calc object is treated as three-phase, the same default the calculation
            // methods use.
            var phaseCount = DbFider.PhaseCountEnum.THREE;

            if (thisData.CalcObject != null)
                phaseCount = thisData.CalcObject.PhaseCount;

			// The switch needs a margin of more than 0.2 %: with IcalcResult at 100 A, an Inom of
			// 100.1 A keeps the totals, while 100.3 A replaces them with the consumer's own
			// values.
			if (thisData.MaxConsumer.Inom > thisData.IcalcResult * 1.002)
			{
                thisData.CalcOnMaxConsumer = true;

                // Active power is the nominal power divided by efficiency when efficiency is
                // positive; a zero or negative Kpd leaves Pnom unchanged. For example, Pnom 10 and
                // Kpd 0.8 give 12.5.
                double pcalc = thisData.MaxConsumer.Pnom;

                if (thisData.MaxConsumer.Kpd > 0)
                    pcalc /= thisData.MaxConsumer.Kpd;

                // A consumer with a phase set on a three-phase object is scaled by 3, so the
                // example becomes 37.5, and Q becomes 37.5 × tgφ.
                if (phaseCount == DbFider.PhaseCountEnum.THREE &&
					thisData.MaxConsumer.Phase != ElPhaseEnum.None)
					pcalc *= 3;

				thisData.PcalcMaxConsumer = pcalc;
				thisData.QcalcMaxConsumer = pcalc * thisData.MaxConsumer.TgPhi;
				thisData.IcalcMaxConsumer = thisData.MaxConsumer.Inom;
				thisData.CosPhiMaxConsumer = thisData.MaxConsumer.CosPhi;
				// The demand coefficient is set to 1 because the result now describes one consumer
				// rather than a group.
				thisData.Kc = 1;
			}
		}

		/// <summary>
		/// Метод расчета.
		/// </summary>
        /// <param name="calcData">IPowerCalcData</param>
        /// <param name="directConsumers">Потребители.</param>
        /// <param name="supplyConsumers">Коллекция рассчитанных объектов потребителей электроснабжения.</param>
        public void CalculatePower(IPowerCalcData calcData, List<IConsumerData> directConsumers, IReadOnlyList<IElSupplyObject> supplyConsumers)
        {
            // Only PcData is accepted, since the calculation methods call its concrete members.
            if (!(calcData is PcData thisData))
                throw new Exception("Wrong calcData Type");

            // A mode outside these three cases leaves calcData unchanged.
            switch (_projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode)
            {
                case PowerCalcModeEnum.SP31_110:
                    CalculateBySp(thisData, directConsumers, supplyConsumers);
                    break;
                case PowerCalcModeEnum.RTM:
                    CalculateByRtm(thisData, directConsumers, supplyConsumers);
                    break;
                case PowerCalcModeEnum.TEP:
                    CalculateByTep(thisData, directConsumers, supplyConsumers);
                    break;
            }
        }
        private static void CalculateByTep(PcData thisData, List<IConsumerData> directConsumers, IReadOnlyList<IElSupplyObject> supplyConsumers)
        {
            // Initialisation comes first; FindMaxConsumer then fills ChildData, which the collect
            // step reads after the direct consumers have been added. Only ElConsumerData entries
            // are counted, and other IConsumerData items are skipped.
            thisData.InitTep();
            FindMaxConsumer(thisData, supplyConsumers);

            foreach (var consumer in directConsumers.OfType<ElConsumerData>())
            {
                thisData.AddTepConsumer(consumer);
            }

            thisData.CollectTepChildData();

            // A null calc object is calculated as three-phase.
            thisData.CalculateTep(thisData.CalcObject?.PhaseCount ?? DbFider.PhaseCountEnum.THREE);
        }

		private static void CalculateByRtm(PcData thisData, List<IConsumerData> directConsumers, IReadOnlyList<IElSupplyObject> supplyConsumers)
		{
            thisData.InitRtm();
            FindMaxConsumer(thisData, supplyConsumers);

			foreach (var consumer in directConsumers.OfType<ElConsumerData>())
			{
				thisData.AddRtmEquipment(consumer);
			}

			thisData.CollectRtmChildData();

            // With a calc object, the bus type comes from the fider's owner. Without one, the
            // BusRtmShellType already stored on the data is used, as the equipment overload sets
            // it.
            if (thisData.CalcObject != null)
            {
                // OneInput is the fallback. GetFiderRtmBusType may overwrite it through the ref
                // and also returns the chosen value.
                var busType = BusShellTypeEnum.OneInput;
                busType = GetFiderRtmBusType(thisData, ref busType);

                thisData.CalculateRtm(thisData.CalcObject.PhaseCount,  busType);
            }
            else
            {
                thisData.CalculateRtm(DbFider.PhaseCountEnum.THREE, thisData.BusRtmShellType);
            }
		}

        /// <summary>
        /// Gives TwoInput for an input fider of a shell with split input, or with single input to
        /// the first destination, and for any fider owned by a transformer. Other fiders keep the
        /// passed value. Objects that are not ElFider get BusRtmShellType, and the ref stays
        /// untouched.
        /// </summary>
        private static BusShellTypeEnum GetFiderRtmBusType(PcData thisData, ref BusShellTypeEnum busType)
        {
            if (thisData.CalcObject is ElFider fider)
            {
                if (fider.MainOwner is IShell shell && (shell.BoardInputType == Electrica.BoardInputType.Split ||
                    (shell.BoardInputType == Electrica.BoardInputType.Single && shell.BoardInputDestination == BoardInputDestination.First)))
                {
                    if (shell.InputFiders.Contains(fider))
                    {
                        busType = BusShellTypeEnum.TwoInput;
                    }
                }

                if (fider.MainOwner is ElTransformer)
                    busType = BusShellTypeEnum.TwoInput;
            }
            else
            {
                return thisData.BusRtmShellType;
            }

            return busType;
        }

        private void CalculateBySp(PcData thisData, List<IConsumerData> directConsumers, IReadOnlyList<IElSupplyObject> supplyConsumers)
		{
            // The SP method needs the whole project mode, not only the calculation choice.
            thisData.InitSp(_projectSettingService.ProjectSettings.ProjectMode);
            FindMaxConsumer(thisData, supplyConsumers);

			foreach (var consumer in directConsumers.OfType<ElConsumerData>())
			{
				// Direct consumers go into the Supply part; after Calculate, SetDataFrom takes the
				// results from Supply.
				thisData.Supply.AddConsumer(consumer);
			}

			thisData.CollectChildData();
            thisData.Calculate(thisData.CalcObject?.PhaseCount ?? DbFider.PhaseCountEnum.THREE);
            thisData.SetDataFrom(thisData.Supply);
        }

        /// <summary>
        /// Each supply consumer is asked for its calculation under the same mode, season and
        /// section mode, so child results match the parent's conditions. Each child's maximum
        /// consumer is offered to SetMaxConsumer, and each child result is added to ChildData for
        /// the later collect step.
        /// </summary>
        private static void FindMaxConsumer(PcData thisData, IReadOnlyList<IElSupplyObject> supplyConsumers)
        {
            foreach (var supplyCons in supplyConsumers)
            {
                var pcObj = supplyCons.GetPowerCalculation(thisData.PowerCalculationMode,
                    thisData.PowerCalculationSeason, thisData.SectionCalculationMode) as PcData;

                if (pcObj.MaxConsumer != null)
                {
                    thisData.SetMaxConsumer(pcObj.MaxConsumer);
                }

                thisData.ChildData.Add(pcObj);
            }
        }

        /// <summary>
        /// Проверяет итоговые канализации на резервированное оборудование.
        /// </summary>
        /// <param name="data">Данные.</param>
        public void CheckReservedEquipment(PcDistribution data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // The detection works on the distribution's direct children only.
            ReserveEquipmentDetector.Detect(data.Children);
        }

        /// <summary>
        /// Расчет мощности наборов оборудования 
        /// </summary>
        /// <param name="list">Наборы потребителей</param>
        /// <param name="inputType">Вводная электрошита. Однофидерный и Двухфидерный</param>
        /// <param name="buildingTypeEnum">Тип строения</param>
        /// <param name="buildingT11">Тип здания по таблице 11</param>
        /// <param name="calculationMode">Режим расчета</param>
        /// <param name="season">Сезон года</param>
        /// <returns>Результат расчета</returns>
        public PcData CalculatePower(List<TechnicalEquip> list, BoardInputType inputType, BuildingTypeEnum buildingTypeEnum, 
            SpBuildingT11 buildingT11, PowerCalculationMode calculationMode, PowerCalculationSeason season)
        {
            // This net is used only to build consumer data from the equipment.
            var net = _netFactory.NewNet();
            // There is no calc object here, so the calculation runs with a demand coefficient of 1
            // and the default section mode.
            var thisData = new PcData(null, buildingT11, buildingTypeEnum, 1, calculationMode, season, default(ElPowerCalculator.CalcMode));

            // Single and Split inputs map to TwoInput and None maps to OneInput; any other value
            // throws before any work is done.
            switch (inputType)
            {
                case Electrica.BoardInputType.Single:
                case Electrica.BoardInputType.Split:
                    thisData.BusRtmShellType = BusShellTypeEnum.TwoInput;
                    break;
                case Electrica.BoardInputType.None:
                    thisData.BusRtmShellType = BusShellTypeEnum.OneInput;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(inputType));
            }

            var consumers = new List<IConsumerData>();

            foreach (var fider in list)
            {
                var consData = fider.GetConsumerData(net);

                // Equipment that yields no consumer data is skipped. The others get their nominal
                // current calculated first, because CheckMaxConsumer compares Inom.
                if (consData != null)
                {
                    consData.CalcConsumerInom();
                    consumers.Add(consData);
                }
            }

            // With no child results, the maximum consumer is chosen directly from these consumers.
            foreach (var consumer in consumers)
            {
                thisData.SetMaxConsumer(consumer);
            }

            // The empty supply list means FindMaxConsumer adds no children. The project's
            // calculation method still applies through the dispatch.
            CalculatePower(thisData, consumers, new List<IElSupplyObject>());
            thisData.IsDistributionNet = false;
            // This runs after the totals exist, because the check compares against IcalcResult.
            CheckMaxConsumer(thisData);

            return thisData;
        }

        #endregion

	}

}
