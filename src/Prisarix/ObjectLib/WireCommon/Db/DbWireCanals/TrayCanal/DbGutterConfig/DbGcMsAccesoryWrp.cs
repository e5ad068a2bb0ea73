/*
 * Read-only view of one accessory line for the property grid, pairing a type name, a matched
 * catalogue unit or a list of candidates, and a quantity. ToString picks the best available label:
 * the matched unit's name, else the first candidate's series, else a not-found text that carries
 * only the count.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig {

    public sealed class DbGcMsAccesoryWrp {

        public override string ToString() {
            if (DbAccessory != null)
                return string.Format(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary._0___1_шт__.GetLocalizedString(), DbAccessory.DbName, Count);

            // This is reached only when no single unit is set. An empty candidate list is treated
            // like a missing one.
            if (DbAccessories != null && DbAccessories.Count > 0)
                return string.Format(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary._0___1_шт__.GetLocalizedString(), DbAccessories[0].DbSeries, Count);

            return string.Format(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.НеНайдено__0_шт__.GetLocalizedString(), Count);
        }

        [Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТипАксессуара, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ОбщиеДанные, ReadOnly = true)]
        public string AcceesoryTypeName {
            get;
            set;
        }

        [PropertyOrder(100)]
        [Property(Text = PlatformLocalizationDictionary.Объект, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ОбщиеДанные, ReadOnly = true)]
        public DbScsGcAccessoryUnit DbAccessory {
            get;
            set;
        }

        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.Количество, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ОбщиеДанные, ReadOnly = true)]
        public int Count {
            get;
            set;
        }

        /// <summary>
        /// The getter is private, so outside code can only assign the candidates. Within this class
        /// they are read only by ToString.
        /// </summary>
        public List<DbScsGcAccessoryUnit> DbAccessories {
            private get;
            set;
        }
    }
}
