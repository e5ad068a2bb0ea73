using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Electrica.Calc.Enums;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа электроприемников
    /// </summary>
    public class SgSubGroup : PcResult
    {
        protected readonly IProjectSettingService _projectSettingService;

        #region Конструктор
        public SgSubGroup()
        {
            _projectSettingService = CwPlatform.ResolveNotNull<IProjectSettingService>();
            _tableService = CwPlatform.ResolveNotNull<ITableService>();
        }
        #endregion

        #region Функции

        #region Общие

        /// <summary>
        /// Установленная мощность
        /// </summary>
        public double InstPower => Children.OfType<GxScope>().Sum(scope => scope.InstPower);

        /// <summary>
        /// Добавить электроприемник 
        /// </summary>
        /// <param name="consumer">Электроприемник</param>
        public void AddConsumer(ElConsumerData consumer)
        {
            // A consumer whose group id is unknown to the project settings is dropped without
            // notice.
            var result = GetGxScope(consumer.GxId);
            result?.AddConsumer(consumer);
        }

        /// <summary>
        /// Добавить подгруппу нагрузок
        /// </summary>
        /// <param name="subGroup">Подгруппа</param>
        public void AddSubGroup(SgSubGroup subGroup)
        {
            // Merges by re-adding each consumer. Consumers already present by ConsumerId in the
            // target scope are skipped.
            foreach (var scope in subGroup.Children.OfType<GxScope>())
            {
                foreach (var consumer in scope.Children.OfType<ElConsumerData>())
                {
                    AddConsumer(consumer);
                }
            }
        }

        /// <summary>
        /// Derived subgroups override this to create a specialised scope type.
        /// </summary>
        protected virtual GxScope NewGxScope()
        {
            return new GxScope();
        }

        /// <summary>
        /// Получить область расчета (={идентификатор групп ГС ± [сезонность] ± [категория]})
        /// </summary>
        /// <param name="gxId">Идентификатор (Gx) группы электроприемников из ЕСН-2</param>
        /// <returns>Область расчета</returns>
        private GxScope GetGxScope(int gxId)
        {
            // Scopes are matched by group Index, and the first match wins.
            foreach (var scope in Children.OfType<GxScope>())
            {
                if (scope.GxlGroup.Index == gxId)
                {
                    return scope;
                }
            }

            // The scope gets its root before the group is resolved. If no group is found, it is
            // discarded without joining Children.
            var result = NewGxScope();
            result.SetRootResult(RootResult);
            result.GxlGroup = _projectSettingService.GxlContainer.GetGxGroup(gxId);
            if (result.GxlGroup == null)
            {
                return null;
            }
            Children.Add(result);
            return result;
        }
        #endregion

        #region Переопределяемые

        /// <summary>
        /// A subgroup without scopes is hidden.
        /// </summary>
        public override bool IsVisible
        {
            get { return Children.Count > 0; }
        }
        #endregion

        public IEnumerable<ElConsumerData> GetAllConsumersData()
        {
            return Children.OfType<GxScope>().SelectMany(scope => scope.GetAllConsumersData());
        }

        public void Calculate(DbFider.PhaseCountEnum poleCount)
        {
            // Each scope is calculated first, then the subgroup totals are built from the
            // calculated scopes.
            var values = new List<PcResult>();
            foreach (var item in Children.OfType<GxScope>())
            {
                CalculateGx(item, poleCount);
                values.Add(item);
            }
            Calculate(values, poleCount);
        }

        protected virtual void CalculateGx(GxScope gxScope, DbFider.PhaseCountEnum poleCount)
        {
            // GetKc of this subgroup reads _currentGx, so it must be set before the scope is
            // calculated.
            _currentGx = gxScope;
            _currentGx.Calculate(false, _currentGx.Children, poleCount);
        }

        /// <summary>
        /// Табличное значение Kc для подгруппы
        /// </summary>
        protected override double GetKc(int consumersCount, double pinst)
        {
            // ручной ввод значения
            if (_currentGx.GxlGroup.UseKc)
            {
                // A user-entered Kc takes precedence over every table.
                return _currentGx.GxlGroup.GetUserKc(consumersCount, pinst);
            }
            // значения Kc не заданы 
            if (_currentGx.GxlGroup.KcTable == NotAssignedTable.Instance)
            {
                return 1D;
            }

            // Checked before the generic range interfaces, so weight-based table selection wins
            // for T6_9.
            if (_currentGx.GxlGroup.KcTable is T6_9)
            {
                // The weight comes from the root's supply power group. RootResult must be PcData
                // or the cast throws.
                double weight = ((PcData)RootResult).Supply.PowerGroup.SfWeight;
                return GetKcT6_9(weight, consumersCount);
            }

            // значения Kc для заданы; определение Kc в кэше 
            if (_currentGx.GxlGroup.KcTable is IRangeDoubleTable kcTableRangeDouble)
            {
                return kcTableRangeDouble.GetValue(pinst);
            }

            if (_currentGx.GxlGroup.KcTable is IRangeIntTable kcTableRangeInt)
            {
                return kcTableRangeInt.GetValue(consumersCount);
            }

            return 1;
        }

        /// <summary>
        /// Picks the table by weight threshold and records both weight and table on the scope. A
        /// weight of 60 selects T6_9_3, and anything below 25 selects T6_9_5.
        /// </summary>
        private double GetKcT6_9(double weight, int consumersCount)
        {
            // По СП31-110 расчет Кс должен выполняться по ГС электроприемников по иерархии :
            // 1. Над щитками многоквартирных жилых жилых домов
            // 2. квартирных щитков - табл. 6.3 (25 кВт); 
            // 3. щитков домов усадебного типа - табл. 6.4 (50 кВт); 
            // 4. общественных зданий - табл. 6.5 (75 кВт); 
            // 5  производственных зданий - табл. 6.8 (85 кВт).
            // 6. Табл. 6.10 для  прочих потребителей.

            _currentGx.UsedWeight = weight;

            T6_9Base t6_9 = null;
            //109.1. Питающие и групповые линии , питающие исключительно производственные здания
            if (weight >= 85d)
            {
                t6_9 = _tableService.T6_9_1;
            }
            //109.2. Питающие и групповые линии питающие исключительно общественные здания
            else if (weight >= 75d)
            {
                t6_9 = _tableService.T6_9_2;
            }
            // 109.3. Питающие групповые линии, питающие исключительно дома усадебного типа
            else if (weight >= 50d)
            {
                t6_9 = _tableService.T6_9_3;
            }
            // 109.4. Питающие и групповые линии, питающие исключительно квартирные здания
            else if (weight >= 25d)
            {
                t6_9 = _tableService.T6_9_4;
            }
            // 109.6. Питающие и групповые линии, питающие фабрично-заводские и строительные площадки, железнодорожные и автодорожные тоннели, эксплуатируемую кровлю, 
            // погрузочно-разгрузочные площади с козловыми и башенными кранами, теплицы и парники, и др. производственные установки силового и другого оборудования.
            t6_9 ??= _tableService.T6_9_5;

            // Stored so the scope can report which table produced its Kc.
            _currentGx.UsedTable = t6_9;

            return t6_9.GetValue(consumersCount);
        }
        #endregion

        #region Поля

        protected GxScope _currentGx;
        private readonly ITableService _tableService;
        #endregion
    }
}
