/*
 * Holds the consumers of one load group. AddConsumer stores a copy of each distinct consumer both
 * in Children and in a sorted dictionary keyed by consumer id, and sums their nominal power into
 * InstPower. Assigning GxlGroup also renames the scope, and two scopes count as the same result
 * item when their groups match.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Model.TableService;
using Prisarix.Electrica.Calc.Enums;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Область задачи расчета нагрузок на ГС "Электрические нагрузки"
    /// </summary>
    public class GxScope : PcResult
    {
        #region Функции

        #region Переопределяемые

        /// <summary>
        /// The groups are compared with ==; neither the names nor the consumer sets take part.
        /// </summary>
        public override bool IsSameItemInData(PcResult otherResultItem)
        {
            return otherResultItem is GxScope scope && scope.GxlGroup == GxlGroup;
        }

        #endregion

        #endregion

        #region Поля

        private readonly SortedDictionary<ConsumerId, ElConsumerData> _consumers = new SortedDictionary<ConsumerId, ElConsumerData>();

        #endregion

        /// <summary>
        /// Группа по ГС
        /// </summary>
        public GxlGroup GxlGroup
        {
            get => _gxlGroup;
            set
            {
                // A null group leaves the previous Text in place.
                if (value != null)
                {
                    Text = value.Name;
                }

                _gxlGroup = value;
            }
        }

        /// <summary>
        /// Установленная мощность
        /// </summary>
        public double InstPower => _instPower;

        /// <summary>
        /// Добавить электроприемник
        /// </summary>
        /// <param name="consumer">Электроприемник</param>
        [UsedImplicitly]
        public virtual void AddConsumer(ElConsumerData consumer)
        {
            // A consumer whose id is already present is ignored, so adding it twice neither
            // duplicates a child nor counts its power twice.
            _consumers.TryGetValue(consumer.ConsumerId, out var consumerData);
            if (consumerData != null)
            {
                return;
            }

            _instPower += consumer.Pnom;
            // The scope keeps a new ElConsumerData built from the source's Data and four copied
            // properties, not the passed-in object.
            var data = new ElConsumerData(consumer.Data)
            {
                Text = consumer.Text,
                Name = consumer.Name,
                IsReservedEquipFound = consumer.IsReservedEquipFound,
                IsNotUseOnInputToBuilding = consumer.IsNotUseOnInputToBuilding
            };

            Children.Add(data);
            _consumers.Add(data.ConsumerId, data);
        }

        /// <summary>
        /// Получить все электроприемники группы
        /// </summary>
        public IEnumerable<ElConsumerData> GetAllConsumersData()
        {
            return Children.OfType<ElConsumerData>();
        }

        private GxlGroup _gxlGroup;

        /// <summary>
        /// Set by SgSubGroup when Kc is taken from one of the T6_9 weight tables.
        /// </summary>
        public ICaeColumnInfoTable UsedTable { get; set; }

        /// <summary>
        /// Использовання ГС информация по весу
        /// </summary>
        public double UsedWeight { get; set; }

        public int ConsumerCountWork
        {
            get
            {
                var count = 0;
                foreach (var item in Children)
                {
                    var consumer = item as IConsumerData;
                    // Children that are not IConsumerData count as working, as do consumers not
                    // excluded for the current calculation mode and season.
                    if (consumer is null || !consumer.GetIsNotUseInCalculation(PowerCalculationMode, PowerCalculationSeason))
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Суммарная номинальная мощность
        /// </summary>
        private double _instPower;
    }
}
