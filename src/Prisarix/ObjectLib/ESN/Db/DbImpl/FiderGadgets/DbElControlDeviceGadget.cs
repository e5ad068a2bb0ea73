using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Graphic.Db;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.CAE.Db;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Utils;
using System;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets {
    /// <summary>
    /// Описание для гаджета - Устройство управления.
    /// </summary>
    [RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
    [CategoryOrders(PlatformLocalizationDictionary.Технические_характеристики, 1, PlatformLocalizationDictionary.Описание_компонента, 2)]
    [ItemSerializable]
    public sealed class DbElControlDeviceGadget : DbObjectProvider {
        /// <summary>
        /// Тип компонента базы данных.
        /// </summary>
        public override Type DbIdType => typeof(DbElControlDevice);

        /// <summary>
        /// Вовзращает тип соответсвующего объекта в базе данных.
        /// </summary>
        protected override Type GetGadgetType() {
            // This must match DbIdType so that the base class resolves the same database type.
            return typeof(DbElControlDevice);
        }

        /// <summary>
        /// Переопределение для количества гаджетов - параметр всегда один.
        /// </summary>
        public override int Count {
            // A control device always contributes one rated current, whatever the phases; setting
            // it has no effect.
            get => 1;
            set {
            }
        }
    }
}
