using Prisarix.Acad;
using static Prisarix.ObjectLib.WireCommon.CaeFider.Consumer.PropertyVisible.PropertyVisible;
using Prisarix.Electrica;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE
{
    /// <summary>
    /// Потребитель электроэнергии
    /// </summary>
    public abstract class ConsumerData<T> : EtPowerCalcItem, IConsumerData where T : class, IConsumerDataContainer
    {
        private readonly T _data;

        /// <summary> Нагрузка </summary>
        [DynamicPropertyFilter(typeof(QnomLessOrEqualZero))]
        [PropertyOrder(100), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.Pnom, ReadOnly = true)]
        public double Pnom
        {
            // The Pnom and Qnom grid rows carry opposite filters on Qnom, so the grid is meant to
            // show one of the two loads at a time.
            get => Data.Pnom;
            set => Data.Pnom = value;
        }

        /// <summary> Реактивная нагрузка </summary>
        [DynamicPropertyFilter(typeof(QnomGreaterZero))]
        [PropertyOrder(101), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.Qnom, ReadOnly = true)]
        public double Qnom
        {
            // Shown in the grid under the QnomGreaterZero filter, counterpart of the Pnom filter.
            get => Data.Qnom;
            set => Data.Qnom = value;
        }

        /// <summary> Коэффициент загрузки </summary>
        public double Ki
        {
            get => Data.Ki;
            set => Data.Ki = value;
        }

        /// <summary> Идентификатор потребителя </summary>
        public ConsumerId ConsumerId
        {
            // Used as the equality key when merging consumer lists.
            get => Data.ConsumerId;
            set => Data.ConsumerId = value;
        }

        /// <summary> Объект AutoCAD </summary>
        public IAcadObject ConsumerObject
        {
            get => Data.ConsumerObject;
            set => Data.ConsumerObject = value;
        }

        /// <summary> Коэффициент мощности </summary>
        [PropertyOrder(102), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.CosPhi, ReadOnly = true)]
        public double CosPhi
        {
            get => Data.CosPhi;
            set => Data.CosPhi = value;
        }

        /// <summary> Тангенс фи </summary>
        [PropertyOrder(103), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.TgPhi, ReadOnly = true)]
        public double TgPhi => Data.TgPhi;

        /// <summary> КПД </summary>
        [PropertyOrder(104), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.Kpd, ReadOnly = true)]
        public double Kpd
        {
            get => Data.Kpd;
            set => Data.Kpd = value;
        }

        /// <summary> Тип присоединения </summary>
        [PropertyOrder(106), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.Phase, ReadOnly = true)]
        public ElPhaseEnum Phase
        {
            get => Data.Phase;
            set => Data.Phase = value;
        }

        /// <summary> Кол-во </summary>
        [PropertyOrder(107), Property(Category = PlatformLocalizationDictionary.Power, Text = PlatformLocalizationDictionary.Count, ReadOnly = true)]
        public int Count
        {
            // Defaults to 1 in the container; the setter does not guard against zero or negative
            // counts.
            get => Data.Count;
            set => Data.Count = value;
        }

        /// <summary> Ток в номинальном режиме </summary>
        public double Inom
        {
            // Written by the power calculator; the grid shows it through InomProp rounded to two
            // decimals, e.g. 12.345 becomes 12.35 (Math.Round rounds half to even).
            get => Data.Inom;
            set => Data.Inom = value;
        }

        /// <summary> Ток в номинальном режиме (представление) </summary>
        [PropertyOrder(200), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.InomProp, ReadOnly = true)]
        public string InomProp => DoubleParser.ToString(Math.Round(Inom, 2));
        
        /// <summary> Кратность пускового тока </summary>
        [PropertyOrder(201), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.Kstart, ReadOnly = true)]
        public double Kstart
        {
            // The container default of -1 marks a value that was never set; consumers of this
            // value should not treat it as a multiplier.
            get => Data.Kstart;
            set => Data.Kstart = value;
        }

        /// <summary> Пусковой ток </summary>
        [PropertyOrder(202), Property(Category = PlatformLocalizationDictionary.Power, Text = WireCommonLocalizationDictionary.Istart, ReadOnly = true)]
        public double Istart
        {
            get => Data.Istart;
            set => Data.Istart = value;
        }

        /// <summary> Потребитель - это источник питания </summary>
        public bool IsSupply
        {
            // Reads the field directly; Data returns the same instance, so the result is
            // identical.
            get => _data.IsSupply;
            set => _data.IsSupply = value;
        }


        /// <summary>
        /// Base consumers take part in every mode and season; derived types override this to drop
        /// themselves from a calculation.
        /// </summary>
        public virtual bool GetIsNotUseInCalculation(PowerCalculationMode powerCalculationMode, PowerCalculationSeason season) => false;

        /// <summary> Признак того, что для замещающего ТП, поиск резервного фидера выполнен и найден </summary>
        public bool IsReservedEquipFound { get; set; }


        /// <summary> Добавить уникальные элементы из списка </summary>
        /// <param name="list">Список в который добавить</param>
        /// <param name="addList">Элементы, которые необходимо добавить</param>
        public static void AddUniqRange(List<IConsumerData> list, List<IConsumerData> addList)
        {
            // Duplicates are judged by ConsumerId only; items already in list win, and a repeat
            // inside addList is also skipped because each accepted item is added before the next
            // check. Each check scans the whole list, so the merge is quadratic in size.
            foreach (IConsumerData item in addList)
                if (!IsConsumerData(list, item))
                    list.Add(item);
        }

        /// <summary> Проверяет в списке наличие элемента </summary>
        private static bool IsConsumerData(List<IConsumerData> list, IConsumerData item) =>
            list.Any(listItem => listItem.ConsumerId == item.ConsumerId);


        /// <summary> Данные потребителя </summary>
        IConsumerDataContainer IConsumerData.Data => _data;

        /// <summary>
        /// Every property above forwards here, so the container is the single store of values and a
        /// null container passed to the constructor fails on first property access.
        /// </summary>
        public T Data => _data;


        /// <summary>
        /// The container is held by reference, not copied, so two consumers built on one container
        /// share all values.
        /// </summary>
        protected ConsumerData(T data) => _data = data;


        #region Расчет выполняются PowerCalculator.CalcConsumer

        /// <summary> Расчет токов потребителя </summary>
        public void CalcConsumerInom() => CaeConsumer.PowerCalculator?.CalcConsumer(this);

        /// <summary>
        /// Both overloads do nothing when no PowerCalculator is set; Inom and Istart then keep
        /// their previous values.
        /// </summary>
        public void CalcConsumerInom(double nominalPower) => CaeConsumer.PowerCalculator?.CalcConsumer(this, nominalPower);

        #endregion
    }
}
