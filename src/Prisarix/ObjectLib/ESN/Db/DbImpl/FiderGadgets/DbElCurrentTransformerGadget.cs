using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Utils;
using System;
using System.ComponentModel;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using static Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets.PropertyVisible;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets {
    /// <summary>
    /// Описание для группы гаджетов Трансформатор тока.
    /// </summary>
    [RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
    [CategoryOrders(PlatformLocalizationDictionary.Технические_характеристики, 1, PlatformLocalizationDictionary.Описание_компонента, 2)]
    [ItemSerializable]
    public sealed class DbElCurrentTransformerGadget : DbObjectProvider, IDbElCurrentTransformerGadget {
        /// <summary>
        /// Признак нахождения компонента внутри гаджета - Трансформатор тока.
        /// </summary>
        [Property(Visible = false)]
        public bool IsCurrentTransformer => this.CurrentTransformer != null;

        /// <summary>
        /// Компонент гаджета - Трансформатор тока.
        /// </summary>
        public DbElCurrentTransformer CurrentTransformer => this.DbObject as DbElCurrentTransformer;

        /// <summary>
        /// Номинальный ток первичной обмотки.
        /// </summary>
        [DynamicPropertyFilter(typeof(IsCurrentTransformer))]
        [Property(Text = ElsLocalizationDictionary.НоминальныйТокПервичнойОбмоткиIn1_А, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(101)]
        public double PrimaryInom => !this.IsCurrentTransformer ? 0 : this.CurrentTransformer.DbPrimaryInom;

        /// <summary>
        /// Номинальный ток вторичной обмотки.
        /// </summary>
        [Property(Text = ElsLocalizationDictionary.НоминальныйТокВторичнойОбмоткиIn2_А, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(102)]
        [DynamicPropertyFilter(typeof(IsCurrentTransformer))]
        public double SecondaryInom => !this.IsCurrentTransformer ? 0 : this.CurrentTransformer.DbInom;

        /// <summary>
        /// Место установки.
        /// </summary>
        private MountPlace _mountPlace;

        /// <summary>
        /// Согласно ТЗ 1.3.0.3 на гаджете расположенном в силовой цепи требуется указать количество фаз для подключения гаджета,
        /// а для трансформатора тока в информационной цепи - место установки. Данное свойство отвечает за место установки
        /// Исключительно "визуально". Расчет установленных и присоединенных размыкаемых контактов выполняется по принципу
        /// обработки всех номинальных токов гаджетов (см. AutomatPowerCurrentCalc).
        /// </summary>
        [Property(Text = ElsLocalizationDictionary.МестоУстановки, Category = PlatformLocalizationDictionary.Описание_компонента)]
        [PropertyOrder(199)]
        [DynamicPropertyFilter(typeof(IsCurrentTransformer))]
        [DatabaseSerializable]
        public MountPlace MountPlace {
            get {
                return this._mountPlace;
            }

            set {
                this._mountPlace = value;
                // The title reflects the mount place, so it must refresh on every change.
                this.InvokePropertyChanged(nameof(RectTitle));
            }
        }

        /// <summary>
        /// Тип компонента базы данных.
        /// </summary>
        public override Type DbIdType => typeof(DbElCurrentTransformer);

        /// <summary>
        /// Вовзращает тип соответсвующего объекта в базе данных.
        /// </summary>
        protected override Type GetGadgetType() {
            return typeof(DbElCurrentTransformer);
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
                DbElCurrentTransformer transformer = this.DbObject as DbElCurrentTransformer;

                // Without a transformer the count defaults to one, like the other gadgets.
                if (transformer == null)
                    return 1;

                // The rule matches the meter's: only a single-phase transformer is multiplied. For
                // example, LL gives 2 and LLL gives 3, while L, N and unknown places give 1.
                switch (this.MountPlace) {
                    case MountPlace.L:
                    case MountPlace.N:
                        return 1;
                    case MountPlace.LL:
                        if (transformer.PhaseCount == DbFider.PhaseCountEnum.ONE)
                            return 2;
                        else
                            return 1;
                    case MountPlace.LLL:
                        if (transformer.PhaseCount == DbFider.PhaseCountEnum.ONE)
                            return 3;
                        else
                            return 1;
                    default:
                        return 1;
                }
            }

            // Count is derived, so assignments are ignored.
            set {
            }
        }
    }
}
