/*
 * Collects the electrical consumers of one supply line into fixed load groups (lighting, power,
 * flats, emergency, user) and combines their results into a single design load. AddConsumer files
 * each consumer under a group by its object category and work mode. AddSupply merges another
 * supply into this one subgroup by subgroup. Calculate computes every group first, then picks the
 * flat-house or light-and-power method, scaled by coefficients looked up from tables. When a
 * master result item exists, each decision and coefficient is taken from that master PcSupply, so
 * dependent supplies follow the master's choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.Et;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Расчетная нагрузка, включающая все группы электроприемников.
    /// </summary>
    public sealed class PcSupply : PcResult
    {
        #region Constructors

        /// <summary>
        /// Конструктор класса PcSupply.
        /// </summary>
        public PcSupply(double regionSpCoefficient)
        {
            RegionSpCoefficient = regionSpCoefficient;
            _tableService = CwPlatform.ResolveNotNull<ITableService>();
            _gxlSetter = CwPlatform.ResolveNotNull<IGxlSetter>();

            // Each group is kept both in a property and in Children, so the Children-based members
            // (IsVisible, GetAllConsumersData, the marking passes) reach all five.
            LightGroup = new PcLightGroup();
            Children.Add(LightGroup);

            PowerGroup = new PcPowerGroup();
            Children.Add(PowerGroup);

            FlatGroup = new PcFlatGroup(regionSpCoefficient);
            Children.Add(FlatGroup);

            EmergencyGroup = new PcEmergencyGroup();
            Children.Add(EmergencyGroup);

            UserGroup = new PcUserGroup();
            Children.Add(UserGroup);

            Text = ElectricaCalcLocalizationDictionary.ПитающаяСеть.GetLocalizedString();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Multiplier applied to FlatGroup only while the flat-house result is calculated; it is
        /// divided back out afterwards.
        /// </summary>
        public double RegionSpCoefficient { get; }

        /// <summary>
        /// Equipment marked AssignForDisable, gathered from non-reserve consumers;
        /// RemoveReservedConsumers reads it.
        /// </summary>
        public List<TechnicalEquip> ReservedTeList { get; } = new List<TechnicalEquip>();

        /// <summary>
        /// UnicId of the equipment of every accepted consumer, kept in order of arrival and
        /// possibly with repeats.
        /// </summary>
        public List<double> SupplyerTeList { get; } = new List<double>();

        public PcLightGroup LightGroup { get; }

        /// <summary>
        /// Показывает состояние переменной PlToPp.
        /// </summary>
        [Reflection.Property
        (
            Text = ElectricaCalcLocalizationDictionary.Pосв__Pсила___,
            Category = PlatformLocalizationDictionary.ЭлектроприемникиРасчетДополнительнаяИнформация,
            Description = WireCommonLocalizationDictionary.Дополнительная_информация,
            ReadOnly = true)
        ]
        public double PlToPp { get; set; }

        /// <summary>
        /// Показывает состояние переменной PlToPf.
        /// </summary>
        [Reflection.Property
        (
            Text = ElectricaCalcLocalizationDictionary.Pосв__Pр_х_с____,
            Category = PlatformLocalizationDictionary.ЭлектроприемникиРасчетДополнительнаяИнформация,
            Description = WireCommonLocalizationDictionary.Дополнительная_информация,
            ReadOnly = true)
        ]
        public double PlToPf { get; set; }

        /// <summary>
        /// Показывает состояние переменной T11K1.
        /// </summary>
        [Reflection.Property
        (
            Text = ElectricaCalcLocalizationDictionary.К_Таблица6_11_,
            Category = PlatformLocalizationDictionary.ЭлектроприемникиРасчетДополнительнаяИнформация,
            Description = WireCommonLocalizationDictionary.Дополнительная_информация,
            ReadOnly = true)]
        public double T11_K { get; private set; } = 1;

        /// <summary>
        /// Weight for the refrigeration-equipment part of the power load, set by GetT11_K1 (0 when
        /// there is none).
        /// </summary>
        public double T11_K_COND { get; private set; }

        /// <summary>
        /// Table that produced T11_K; left unchanged when the building type is NOT_SET.
        /// </summary>
        public T6_11Base T11_USED { get; private set; }

        /// <summary>
        /// Способ расчета нагрузки согласно СП 31-110
        /// </summary>
        public PcSupplyCalculationType CalculationType { get; private set; }

        public PcPowerGroup PowerGroup { get; }

        public PcFlatGroup FlatGroup { get; }

        public PcEmergencyGroup EmergencyGroup { get; }

        public PcUserGroup UserGroup { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Its IsSpCalculation flag gates RemoveSpNotUsedOnBuildingInputEq.
        /// </summary>
        private readonly IGxlSetter _gxlSetter;
        private readonly ITableService _tableService;

        internal void Clear()
        {
            LightGroup.Clear();
            PowerGroup.Clear();
            FlatGroup.Clear();
            EmergencyGroup.Clear();
        }

        /// <summary>
        /// Visible when at least one child calculation item is visible; with no such children it is
        /// hidden.
        /// </summary>
        public override bool IsVisible => Children
            .OfType<EtPowerCalcItem>()
            .Any(item => item.IsVisible);

        /// <summary>
        /// Flattens the consumer data of each child that is a PcGroup.
        /// </summary>
        public IEnumerable<ElConsumerData> GetAllConsumersData()
        {
            return Children
                .OfType<PcGroup>()
                .SelectMany(scope => scope.GetAllConsumersData());
        }

        /// <summary>
        /// Routes one consumer into a group's subgroup. The switch must cover every category that
        /// can arrive, because any category not listed throws.
        /// </summary>
        internal void AddConsumer(ElConsumerData consumer)
        {
            // Null and reserve-mode consumers are dropped silently and leave no trace in either
            // equipment list.
            if (consumer == null)
                return;

            if (consumer.WorkMode == ElWorkMode.Резерв)
                return;

            if (consumer.TechEquip != null)
            {
                // Only equipment assigned for disabling is remembered as reserved, but every
                // equipment id is recorded as a possible supplier.
                if (consumer.TechEquip.PurposeWorkMode == PurposeWorkEnum.AssignForDisable)
                    ReservedTeList.Add(consumer.TechEquip);

                SupplyerTeList.Add(consumer.TechEquip.UnicId);
            }

            switch (consumer.ObjCategory)
            {
                case ElObjCategory.Квартиры:
                case ElObjCategory.Учреждения:
                    // Emergency-mode lighting goes to the emergency group only in
                    // EmergencyTransport mode; otherwise it counts as working lighting.
                    if (consumer.WorkMode == ElWorkMode.Аварийный
                        && PowerCalculationMode == PowerCalculationMode.EmergencyTransport)
                        EmergencyGroup.EmergencyLight.AddConsumer(consumer);
                    else
                        LightGroup.WorkLight.AddConsumer(consumer);
                    break;
                case ElObjCategory.РозеткиЭл_плиты:
                    LightGroup.WorkSocket.AddConsumer(consumer);
                    break;
                case ElObjCategory.Духовки:
                    PowerGroup.WorkOven.AddConsumer(consumer);
                    break;
                case ElObjCategory.РозеткиЭл_плит:
                    // In EmergencyTransport mode these sockets count as emergency fire load,
                    // otherwise as general power load.
                    if (PowerCalculationMode == PowerCalculationMode.EmergencyTransport)
                        EmergencyGroup.EmergencyFire.AddConsumer(consumer);
                    else
                        PowerGroup.PowerLoad.AddConsumer(consumer);
                    break;
                case ElObjCategory.РозеткиДляПодключенияРезервнойЭлектроплиты:
                    EmergencyGroup.EmergencyReserve.AddConsumer(consumer);
                    break;
                case ElObjCategory.Электроплиты:
                    FlatGroup.AddConsumer(consumer);
                    break;
                case ElObjCategory.Подъемники:
                    PowerGroup.Lifting.AddConsumer(consumer);
                    break;
                case ElObjCategory.Сантехника:
                    PowerGroup.Sanitaryware.AddConsumer(consumer);
                    break;
                case ElObjCategory.Холодильники:
                    PowerGroup.Fridge.AddConsumer(consumer);
                    break;
                case ElObjCategory.Холод_оборуд:
                    PowerGroup.FridgeCond.AddConsumer(consumer);
                    break;
                case ElObjCategory.ЭлодвижениеОбщественноеЭлотранспортОФигурнымиНачалами:
                case ElObjCategory.ЭлодвиженияПрочиеНагрузкиЭлектротранспорт:
                    PowerGroup.PowerLoad.AddConsumer(consumer);
                    break;
                case ElObjCategory.Пищепродуктов:
                    PowerGroup.Food.AddConsumer(consumer);
                    break;
                case ElObjCategory.Механич_переработ:
                    PowerGroup.MFood.AddConsumer(consumer);
                    break;
                case ElObjCategory.Посудомоек:
                    PowerGroup.DishWasher.AddConsumer(consumer);
                    break;
                case ElObjCategory.Благоустройство:
                    LightGroup.WorkLight.AddConsumer(consumer);
                    break;
                case ElObjCategory.НагрузкаОбщественногоЭлектротранспорта:
                    PowerGroup.PowerLoad.AddConsumer(consumer);
                    break;
                // Any category without a case here throws instead of being ignored.
                default:
                    throw new Exception(ElectricaCalcLocalizationDictionary.НеизвестныйТипОборудования.GetLocalizedString());
            }
        }

        /// <summary>
        /// Marks reserved equipment whose reserving equipment is also supplied here. Example:
        /// equipment X (AssignForDisable) lists reserving ids {7, 9}; a consumer with UnicId 9 was
        /// added, so X is chosen and every consumer in the tree whose TechEquip is X gets
        /// IsReservedEquipFound = true.
        /// </summary>
        public void RemoveReservedConsumers()
        {
            if (ReservedTeList.Count == 0)
                return;

            // Union of all reserving ids named by any reserved equipment.
            HashSet<double> reservingIds = new HashSet<double>();

            foreach (var reservedEquip in ReservedTeList)
                foreach (var equipmentReservingId in reservedEquip.ReservedListIds)
                    reservingIds.Add(equipmentReservingId);

            List<double> reservingList = new List<double>();
            // Keeps only the reserving ids that really occur among this supply's equipment.
            CollectReservingConsumers(reservingIds, reservingList);

            HashSet<TechnicalEquip> consumersToMark = new HashSet<TechnicalEquip>();
            // Reverse lookup: each reserved equipment whose ReservedListIds holds a present id;
            // the HashSet absorbs duplicates.
            foreach (var reservingTechEquipId in reservingList)
                foreach (var reservingTechEquip in ReservedTeList.FindAll(
                    equipment => equipment.ReservedListIds.Contains(reservingTechEquipId)))
                    consumersToMark.Add(reservingTechEquip);

            MarkAsReservedConsumers(this, consumersToMark);
        }

        /// <summary>
        /// Walks the tree depth first and flags matching consumers without changing the groups
        /// themselves.
        /// </summary>
        private void MarkAsReservedConsumers(ItemComposite itemComposite, HashSet<TechnicalEquip> consumersToMark)
        {
            if (consumersToMark.Count == 0)
                return;
            if (itemComposite == null)
                return;
            foreach (IItem item in itemComposite.Children)
            {
                ElConsumerData consumer = item as ElConsumerData;
                // Non-consumer items are searched recursively; an item that is not an
                // ItemComposite arrives as null and ends at the null check.
                if (consumer == null)
                    MarkAsReservedConsumers(item as ItemComposite, consumersToMark);

                if (consumer != null && consumer.TechEquip != null
                                     && consumersToMark.Contains(consumer.TechEquip))
                    consumer.IsReservedEquipFound = true;
            }
        }

        /// <summary>
        /// Appends matches in SupplyerTeList order, so an id recorded twice appears twice.
        /// </summary>
        private void CollectReservingConsumers(HashSet<double> reservingIds, List<double> reservingList)
        {
            reservingList.AddRange(SupplyerTeList.FindAll(reservingIds.Contains));
        }

        /// <summary>
        /// Merges another supply into this one: the equipment lists are appended and every subgroup
        /// takes the matching subgroup of the other supply.
        /// </summary>
        internal void AddSupply(PcSupply pcSupply)
        {
            ReservedTeList.AddRange(pcSupply.ReservedTeList);
            SupplyerTeList.AddRange(pcSupply.SupplyerTeList);

            LightGroup.WorkLight.AddSubGroup(pcSupply.LightGroup.WorkLight);
            LightGroup.WorkSocket.AddSubGroup(pcSupply.LightGroup.WorkSocket);

            EmergencyGroup.EmergencyLight.AddSubGroup(pcSupply.EmergencyGroup.EmergencyLight);
            EmergencyGroup.EmergencyFire.AddSubGroup(pcSupply.EmergencyGroup.EmergencyFire);
            EmergencyGroup.EmergencyReserve.AddSubGroup(pcSupply.EmergencyGroup.EmergencyReserve);

            PowerGroup.Lifting.AddSubGroup(pcSupply.PowerGroup.Lifting);
            PowerGroup.Sanitaryware.AddSubGroup(pcSupply.PowerGroup.Sanitaryware);
            PowerGroup.Fridge.AddSubGroup(pcSupply.PowerGroup.Fridge);
            PowerGroup.FridgeCond.AddSubGroup(pcSupply.PowerGroup.FridgeCond);
            PowerGroup.PowerLoad.AddSubGroup(pcSupply.PowerGroup.PowerLoad);
            PowerGroup.WorkOven.AddSubGroup(pcSupply.PowerGroup.WorkOven);
            PowerGroup.DishWasher.AddSubGroup(pcSupply.PowerGroup.DishWasher);
            PowerGroup.Food.AddSubGroup(pcSupply.PowerGroup.Food);
            PowerGroup.MFood.AddSubGroup(pcSupply.PowerGroup.MFood);

            FlatGroup.AddSubGroup(pcSupply.FlatGroup);
            // The user group is merged through AddCategory rather than AddSubGroup.
            UserGroup.AddCategory(pcSupply.UserGroup);
        }

        /// <summary>
        /// A flat house means the flat group has a positive load; a master PcSupply, if present,
        /// decides for all its dependents.
        /// </summary>
        private bool IsFlatHome()
        {
            if (RootResult?.GetMasterResultItem(this) is PcSupply masterPcSupply)
                return masterPcSupply.IsFlatHome();
            return FlatGroup.Pcalc > 0;
        }

        /// <summary>
        /// Расчет нагрузки питающей сети.
        /// </summary>
        public void Calculate(DbFider.PhaseCountEnum poleCount)
        {
            // The groups are calculated first because IsFlatHome and the combination steps below
            // read their Pcalc values.
            LightGroup.Calculate(poleCount);
            PowerGroup.Calculate(poleCount);
            FlatGroup.Calculate(poleCount);
            UserGroup.Calculate(poleCount);
            EmergencyGroup.Calculate(poleCount);

            // The flat-house method replaces the light-and-power combination entirely.
            if (IsFlatHome())
            {
                CalculateFlatHome(poleCount);
                return;
            }

            CalculateLightPowerCombine(poleCount);
        }

        /// <summary>
        /// True only when both the flat and the power group carry load, or as the master PcSupply
        /// decides.
        /// </summary>
        private bool IsFlatHomeAndPowerGroup()
        {
            if (RootResult?.GetMasterResultItem(this) is PcSupply masterPcSupply)
                return masterPcSupply.IsFlatHomeAndPowerGroup();
            return FlatGroup.Pcalc > 0 && PowerGroup.Pcalc > 0;
        }

        /// <summary>
        /// Temporarily scales the flat group by the regional coefficient, and the power group by
        /// 0.9 when both carry load, then undoes both scalings.
        /// </summary>
        private void CalculateFlatHome(DbFider.PhaseCountEnum poleCount)
        {
            // Example: with coefficient 1.2, a flat load of 100 takes part as 120, then is divided
            // back to 100 below.
            FlatGroup.MultiplyBy(RegionSpCoefficient);

            if (IsFlatHomeAndPowerGroup())
                PowerGroup.MultiplyBy(0.9);
            var list = new List<PcResult>
            {
                LightGroup,
                EmergencyGroup,
                PowerGroup,
                FlatGroup
            };
            // The list overload of Calculate gets the light, emergency, power and flat groups;
            // UserGroup is not passed.
            Calculate(list, poleCount);

            // Restores FlatGroup so its own displayed values stay unscaled.
            FlatGroup.MultiplyBy(1.0 / RegionSpCoefficient);

            // The condition is checked again so that the 10/9 restore is applied exactly when the
            // 0.9 scaling was.
            if (IsFlatHomeAndPowerGroup())
                PowerGroup.MultiplyBy(10.0 / 9.0);

            IsFlatHouse = true;
        }

        public bool IsFlatHouse { get; set; }

        /// <summary>
        /// Adds another result's installed and skipped powers to this one's totals. Because it
        /// accumulates, the totals must be zeroed first.
        /// </summary>
        private void AddInstPower(PcResult pcResult)
        {
            Pinst += pcResult.Pinst;
            Pinst_work += pcResult.Pinst_work;
            Pabc_inst += pcResult.Pabc_inst;
            Pa_inst += pcResult.Pa_inst;
            Pb_inst += pcResult.Pb_inst;
            Pc_inst += pcResult.Pc_inst;
            Pabc_skipped += pcResult.Pabc_skipped;
            Pphase_skipped += pcResult.Pphase_skipped;
        }

        /// <summary>
        /// Uses an epsilon comparison against zero, unlike the strict &gt; 0 checks in the
        /// flat-house tests.
        /// </summary>
        private bool IsCombineLightAndPower()
        {
            if (RootResult?.GetMasterResultItem(this) is PcSupply masterPcSupply)
                return masterPcSupply.IsCombineLightAndPower();
            return !LightGroup.Pcalc.EqualsWithEpsilon(0)
                   && !PowerGroup.Pcalc.EqualsWithEpsilon(0);
        }

        /// <summary>
        /// Combines lighting and power with the table 6.11 coefficients when both carry load;
        /// otherwise it takes the result of the single loaded group.
        /// </summary>
        private void CalculateLightPowerCombine(DbFider.PhaseCountEnum poleCount)
        {
            // Zeroed so that repeated Calculate calls do not add the installed powers again on top
            // of older totals.
            Pinst = 0;
            Pinst_work = 0;
            Pabc_inst = 0;
            Pabc_skipped = 0;
            Pphase_skipped = 0;
            Pa_inst = 0;
            Pb_inst = 0;
            Pc_inst = 0;

            // Emergency load counts toward installed power here, but not toward the computed Pcalc
            // or Qcalc.
            if (IsCombineLightAndPower())
            {
                AddInstPower(LightGroup);
                AddInstPower(PowerGroup);
                AddInstPower(EmergencyGroup);
                // Lighting as a percentage of power, for example 40 / 80 * 100 = 50; GetT11_K
                // reads it for its table lookup.
                PlToPp = LightGroup.Pcalc / PowerGroup.Pcalc * 100;

                /*
                 * Расчетная активная мощность питающей трансформатор или ВЛ линии
                 */
                GetT11_K();
                // Must run before the formulas below, which read T11_K and T11_K_COND.
                GetT11_K1();
                // The refrigeration-equipment share is taken out of the power load and added back
                // weighted by T11_K_COND, and the whole sum is scaled by T11_K. Example: L=40,
                // P=80, Fc=20, Kcond=0.6, K=0.9 gives (40 + 60 + 12) * 0.9 = 100.8.
                Pcalc = (LightGroup.Pcalc +
                    (PowerGroup.Pcalc - PowerGroup.FridgeCond.Pcalc) +
                    T11_K_COND * PowerGroup.FridgeCond.Pcalc) * T11_K;

                Qcalc = (LightGroup.Qcalc +
                    (PowerGroup.Qcalc - PowerGroup.FridgeCond.Qcalc) +
                    T11_K_COND * PowerGroup.FridgeCond.Qcalc) * T11_K;

                Pa = (LightGroup.Pa +
                    (PowerGroup.Pa - PowerGroup.FridgeCond.Pa) +
                    T11_K_COND * PowerGroup.FridgeCond.Pa) * T11_K;

                Pb = (LightGroup.Pb +
                    (PowerGroup.Pb - PowerGroup.FridgeCond.Pb) +
                    T11_K_COND * PowerGroup.FridgeCond.Pb) * T11_K;

                Pc = (LightGroup.Pc +
                    (PowerGroup.Pc - PowerGroup.FridgeCond.Pc) +
                    T11_K_COND * PowerGroup.FridgeCond.Pc) * T11_K;

                Pabc = (LightGroup.Pabc +
                    (PowerGroup.Pabc - PowerGroup.FridgeCond.Pabc) +
                    T11_K_COND * PowerGroup.FridgeCond.Pabc) * T11_K;

                Qa = (LightGroup.Qa +
                    (PowerGroup.Qa - PowerGroup.FridgeCond.Qa) +
                    T11_K_COND * PowerGroup.FridgeCond.Qa) * T11_K;

                Qb = (LightGroup.Qb +
                    (PowerGroup.Qb - PowerGroup.FridgeCond.Qb) +
                    T11_K_COND * PowerGroup.FridgeCond.Qb) * T11_K;

                Qc = (LightGroup.Qc +
                    (PowerGroup.Qc - PowerGroup.FridgeCond.Qc) +
                    T11_K_COND * PowerGroup.FridgeCond.Qc) * T11_K;

                Qabc = (LightGroup.Qabc +
                    (PowerGroup.Qabc - PowerGroup.FridgeCond.Qabc) +
                    T11_K_COND * PowerGroup.FridgeCond.Qabc) * T11_K;

                // Compensating reactive power is summed directly, with no table coefficients.
                QabcComp = LightGroup.QabcComp + PowerGroup.QabcComp;

                var sp = ElPowerCalculator.Sp(Pcalc, Qcalc);

                // A zero apparent power falls back to a power factor of 1 rather than dividing by
                // zero.
                CosPhi = sp > 0 ? Pcalc / sp : 1;

                Icalc = ElPowerCalculator.CalculateCurrent(sp, poleCount);

                RecalcPowerByPhaseDisbalance(poleCount);
                CalculationType = PcSupplyCalculationType.PC_LT_POWER_COMBINE;
            }
            else
            {
                // The result is copied from lighting when it carries load, otherwise from power
                // (also when both are zero); the remaining groups add only their installed power.
                if (!LightGroup.Pcalc.EqualsWithEpsilon(0))
                {
                    SetDataFrom(LightGroup);
                    AddInstPower(PowerGroup);
                    AddInstPower(EmergencyGroup);
                }
                else
                {
                    SetDataFrom(PowerGroup);
                    AddInstPower(LightGroup);
                    AddInstPower(EmergencyGroup);
                }
                CalculationType = PcSupplyCalculationType.PC_DEFAULT;
            }
        }

        /// <summary>
        /// Sets the refrigeration weight from table 6.11 K1, keyed by lighting as a percentage of
        /// the refrigeration-equipment load.
        /// </summary>
        private void GetT11_K1()
        {
            /*
             * Таблица 6.11 СП
            */

            if (RootResult?.GetMasterResultItem(this) is PcSupply masterPc)
            {
                // A dependent supply takes the master's weight so that all parts use the same
                // coefficient.
                T11_K_COND = masterPc.T11_K_COND;
                return;
            }
            // Without refrigeration load the weight is 0, which removes that term from the
            // combination formulas.
            if (PowerGroup.FridgeCond.Pcalc > 0)
            {
                PlToPf = PowerGroup.FridgeCond.Pcalc > 0
                    ? LightGroup.Pcalc / PowerGroup.FridgeCond.Pcalc * 100
                    : 0;
                T11_K_COND = _tableService.T6_11_K1.GetValue(PlToPf);
            }
            else
            {
                // PlToPf keeps its previous value in this case.
                T11_K_COND = 0;
            }
        }

        /// <summary>
        /// Таблица 6.11 СП
        /// </summary>
        private void GetT11_K()
        {
            // Copies both the coefficient and the table used from the master when there is one;
            // otherwise picks the table by the root data's building type and looks it up with
            // PlToPp.
            if (RootResult?.GetMasterResultItem(this) is PcSupply masterPc)
            {
                T11_K = masterPc.T11_K;
                T11_USED = masterPc.T11_USED;
                return;
            }

            // Тип здания для расчетов согласно СП-31-110-2003 Таблица К11 (6.11)
            var rootData = (PcData) RootResult!;
            // The cast throws if the root is not PcData; a null root passes the cast and is
            // rejected here.
            Guard.ThrowIf.Variable.IsNull(rootData, nameof(rootData));
            switch (rootData.BuildingT11)
            {
                // No building type gives a neutral coefficient of 1.
                case SpBuildingT11.NOT_SET:
                    T11_K = 1;
                    break;
                case SpBuildingT11.P1:
                    // Types P1 and P5 switch to the refrigeration-equipment variant of the table
                    // when that load is present; P2 to P4 always use one table. A building type
                    // with no case here leaves T11_K unchanged.
                    if (PowerGroup.FridgeCond.Pcalc > 0)
                    {
                        T11_K = _tableService.T6_11_1_Cond.GetValue(PlToPp);
                        T11_USED = _tableService.T6_11_1_Cond;
                    }
                    else
                    {
                        T11_K = _tableService.T6_11_1.GetValue(PlToPp);
                        T11_USED = _tableService.T6_11_1;
                    }
                    break;
                case SpBuildingT11.P2:
                    T11_K = _tableService.T6_11_2.GetValue(PlToPp);
                    T11_USED = _tableService.T6_11_2;
                    break;
                case SpBuildingT11.P3:
                    T11_K = _tableService.T6_11_3.GetValue(PlToPp);
                    T11_USED = _tableService.T6_11_3;
                    break;
                case SpBuildingT11.P4:
                    T11_K = _tableService.T6_11_4.GetValue(PlToPp);
                    T11_USED = _tableService.T6_11_4;
                    break;
                case SpBuildingT11.P5:
                    if (PowerGroup.FridgeCond.Pcalc > 0)
                    {
                        T11_K = _tableService.T6_11_5_Cond.GetValue(PlToPp);
                        T11_USED = _tableService.T6_11_5_Cond;
                    }
                    else
                    {
                        T11_K = _tableService.T6_11_5.GetValue(PlToPp);
                        T11_USED = _tableService.T6_11_5;
                    }
                    break;
            }
        }

        #region Images

        /// <summary>
        /// Method recorded in CalculationType: PC_DEFAULT for a single loaded group,
        /// PC_LT_POWER_COMBINE for the table-based combination.
        /// </summary>
        public enum PcSupplyCalculationType
        {
            PC_DEFAULT = 0,
            PC_LT_POWER_COMBINE = 1,
            PC_INPUT_BLD = 2,

            // Members the callers name beyond the ones above.
            LightAndPower = 3
        }

        public override IEnumerable<Enum> Images => new List<Enum>
        {
            Calc.Images.SupplyNet
        };

        #endregion

        #region Не использовать электроплиты на вводе в здание

        /// <summary>
        /// Найти все ЭП у которых в параметрах группы вывода установлен флаг
        /// - не учитывать электроприемники на вводе в здание.
        /// Пометить этот ЭП как нелегетимный к последующему использованию в суммарном расете,
        /// но сохранить его свойства
        /// </summary>
        public void RemoveSpNotUsedOnBuildingInputEq()
        {
            // Runs only when the SP calculation mode is on; otherwise no consumer is marked.
            if (!_gxlSetter.IsSpCalculation)
                return;

            // Consumers are only flagged, not removed, so their own data stays available.
            foreach (ElConsumerData consumer in GetNotUsedOnInputConsumersRecursive(this))
                consumer.IsNotUseOnInputToBuilding = true;
        }

        /// <summary>
        /// Пометить некоторые ЭП которые более не учитываются в суммарном расчете
        /// - Найти все ЭП у которых в параметрах группы вывода установлен флаг
        /// - не учитывать электроприемники на вводе в здание.
        /// </summary>
        private static IEnumerable<ElConsumerData> GetNotUsedOnInputConsumersRecursive(IItemComposite curRoot)
        {
            // A new list is built at each level and merged into the caller's, so results come in
            // tree order.
            List<ElConsumerData> notUsedOnInputConsumers = new List<ElConsumerData>();
            foreach (IItem child in curRoot.Children)
            {
                ElConsumerData? consumerData = child as ElConsumerData;
                // A consumer is kept only when it has a GxlGroup that excludes it from the
                // building input; consumers with no group are skipped. Consumers are never
                // searched for children.
                if (consumerData != null)
                {
                    var gxlGroup = consumerData.GxlGroup;
                    if (gxlGroup != null && !gxlGroup.UseOnInputToBuilding)
                        notUsedOnInputConsumers.Add(consumerData);
                }
                else
                {
                    // Non-consumer composites are searched recursively; other leaf items are
                    // ignored.
                    if (child is IItemComposite iic)
                        notUsedOnInputConsumers.AddRange(GetNotUsedOnInputConsumersRecursive(iic));
                }
            }
            return notUsedOnInputConsumers;
        }

        #endregion

        #endregion
    }
}
