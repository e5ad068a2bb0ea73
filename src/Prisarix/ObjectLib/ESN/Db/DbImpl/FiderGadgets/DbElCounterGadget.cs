using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Kit.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.CAE.Db;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Utils;
using System;
using System.ComponentModel;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets {
    /// <summary>
    /// Описание для группы гаджетов Счетчик. 
    /// </summary>
    [RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
    [CategoryOrders(PlatformLocalizationDictionary.Технические_характеристики, 1, PlatformLocalizationDictionary.Описание_компонента, 2)]
    [ItemSerializable]
    public sealed class DbElCounterGadget : DbObjectProvider {

        /// <summary>
        /// Место установки.
        /// </summary>
        private MountPlace _mountPlace;

        /// <summary>
        /// Выполняет инициализацию объекта для работы в редакторе.
        /// </summary>
        public override void Initialize() {
            base.Initialize();

            // With no database object the gadget type keeps its default, because the install type
            // cannot be read.
            if (this.DbObject == null)
                return;

            // An ACTIVE install makes the meter an information-circuit gadget; every other install
            // type puts it in the power circuit.
            this.FiderGadgetType = (((DbElCounter)this.DbObject).CounterType == ElCounterType.ACTIVE_ENERGY_COUNTER ? ElFiderGadgetType.INFORMATION : ElFiderGadgetType.POWER);

        }

        /// <summary>
        /// Согласно ТЗ 1.3.0.2 на гаджете расположенном в силовой цепи требуется указать количество фаз для подключения гаджета,
        /// а на счетчике для информационной цепи - место установки. Данное свойство отвечает за место установки.
        /// Исключительно "визуально". Расчет установленных и присоединенных размыкаемых контактов выполняется по принципу
        /// обработки всех номинальных токов гаджетов (см. AutomatPowerCurrentCalc).
        /// </summary>
        [Property(Text = ElsLocalizationDictionary.МестоУстановки, Category = PlatformLocalizationDictionary.Описание_компонента)]
        [PropertyOrder(199)]
        [DatabaseSerializable]
        public MountPlace MountPlace {
            get {
                return this._mountPlace;
            }

            set {
                this._mountPlace = value;
                this.InvokePropertyChanged(nameof(RectTitle));
            }
        }

        /// <summary>
        /// Для корректного учитывания всей нагрузки на фидерах необходимо прописать количество номинальных токов для гаджета.
        /// Определяем по фазности гаджета и по месту установки.
        /// Для автоматов:
        ///     Автоматы номинальный ток должен задваиваться/ утраиваться в зависимости от фазности присоединения
        ///     А - одна фаза - один номинальный ток при двухфазном присоединении - два номинальных тока, при трехфазном - три, если задана группа автоматов,
        ///     arg: для трехфазной группы из 4х автоматов равных рейтингов присоединения номинальный ток равен 4х номинальным токам.
        ///     Соответственно для всех автоматов, кроме случая ЛЛ - двухфазное присоединение - поправка.
        ///     N, LL, LLL автоматы считаются идентично.
        /// Для счетчика, согласно требованиям ТЗ, все аналогично.
        /// По ТЗ установка автоматов только на отходящих фидерах, а счетчиков и только на вводных.
        /// </summary>
        public override int Count {
            get {
                DbElCounter counter = this.DbObject as DbElCounter;

                if (counter == null)
                    return 1;

                // The multiplier applies only to single-phase meters. Example: a single-phase
                // meter at LLL counts 3, a three-phase meter at LLL counts 1.
                switch (this.MountPlace) {
                    case MountPlace.L:
                    case MountPlace.N:
                        return 1;
                    case MountPlace.LL:
                        // Any phase count other than One gives 1 here, so multi-phase meters are
                        // not counted twice.
                        return counter.PhaseCount == DbFider.PhaseCountEnum.ONE ? 2 : 1;
                    case MountPlace.LLL:
                        return counter.PhaseCount == DbFider.PhaseCountEnum.ONE ? 3 : 1;
                    default:
                        // Unknown mount places fall back to a single rated current.
                        return 1;
                }
            }

            // Count is computed from MountPlace and PhaseCount, so assignments are discarded.
            set {
            }
        }

        /// <summary>
        /// Тип компонента базы данных.
        /// </summary>
        public override Type DbIdType => typeof(DbElCounter);

        /// <summary>
        /// Вовзращает тип соответсвующего объекта в базе данных.
        /// </summary>
        protected override Type GetGadgetType() {
            // This must match DbIdType so the base class resolves the same database type.
            return typeof(DbElCounter);
        }
    }
}
