/*
 * Describes a stored configuration that names a set of tube-system series: one for the tube itself
 * and one each for angle, tee and cross fittings. Each series property is edited through
 * DbSeriesValueListConverter. For the fitting series, the converter is given a nested filter that
 * admits only DbScsTubeFitting records of one FittingType, so the angle list is built only from
 * angle fittings. The four series properties are marked NotSerialize for the database serializer.
 * Through IDbSeriesProvider the configuration reports TubeSeria as its series.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings
{
    /// <summary>
    /// Конфигурации соединительных элементов типовых кабелеукладочных систем «SCS с монтажной системой «Труба»»
    /// </summary>
    [ItemSerializable]
    [DataType(Text = WireCommonLocalizationDictionary.КонфигурацииСоединительныхЭлементов,
        Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Трубы
    )]
    public sealed class DbScsTubeSeriaConfigiration :DbKit,  INotSpecExtraEquipment, IDbSeriesProvider
    {
        /// <summary>
        /// Код - имя конфигурации
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Имя,
           Main = true,
           Category = PlatformLocalizationDictionary.Имя_Категория
       )]
        public override string DbName { get; set; }
        /// <summary>
        /// Серия константы "труба"
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Труба,
            Category = WireCommonLocalizationDictionary.СерииКонфигурации,
            TypeConverter = typeof(DbSeriesValueListConverter<DbScsTubeCanal>)
                )]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive,NotSerialize = true)]
        public string TubeSeria { get; set; }
        /// <summary>
        /// Серия константы "Угол"
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Угол,
  Category = WireCommonLocalizationDictionary.СерииКонфигурации,
  TypeConverter = typeof(DbSeriesValueListConverter<DbScsTubeFitting, AngleSeriaFilter>)
      )]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        public string AngleSeria { get; set; }
        /// <summary>
        /// Серия константы "Тройник"
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Т_переход,
  Category = WireCommonLocalizationDictionary.СерииКонфигурации,
  TypeConverter = typeof(DbSeriesValueListConverter<DbScsTubeFitting, TripleSeriaFilter>)
      )]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        public string TripleSeria { get; set; }
        /// <summary>
        /// Серия константы "Крестовина"
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Х_переход,
  Category = WireCommonLocalizationDictionary.СерииКонфигурации,
  TypeConverter = typeof(DbSeriesValueListConverter<DbScsTubeFitting, CrossSeriaFilter>)
      )]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        public string CrossSeria { get; set; }
        /// <summary>
        /// Комментарий
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Характеристики,
                    MaxLength = 4096,
                   Category = PlatformLocalizationDictionary.Имя_Категория
                )]
        public string DbDescription { get; set; }= string.Empty;
        /// <summary>
        /// Returns a new empty list on every call, so no context-menu commands are offered for this
        /// record whether or not it is read-only.
        /// </summary>
        public override List<Studio.Tree.ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            return new List<Studio.Tree.ContextMenuCommandItem>();
        }

        /// <summary>
        /// Фильтр для угла
        /// </summary>
        private sealed class AngleSeriaFilter : IDbSeriaObjectFilter<DbScsTubeFitting>
        {
            /// <summary>
            /// The result depends only on obj.FittingType. An angle fitting is offered whatever the
            /// second argument holds, and tees, crosses and other fittings are not.
            /// </summary>
            public bool Filter(DbScsTubeFitting obj, object currentObject)
            {
                return obj.FittingType == ScsTubeFittingTypeEnum.ANGLE;
            }
        }

        /// <summary>
        /// Фильтр для тройника
        /// </summary>
        private sealed class TripleSeriaFilter : IDbSeriaObjectFilter<DbScsTubeFitting>
        {
            /// <summary>
            /// Same rule as the angle filter but for TRIPLE, so the tee series list draws only on
            /// tee fittings.
            /// </summary>
            public bool Filter(DbScsTubeFitting obj, object currentObject)
            {
                return obj.FittingType == ScsTubeFittingTypeEnum.TRIPLE;
            }
        }

        /// <summary>
        /// Фильтр для крестовины
        /// </summary>
        private sealed class CrossSeriaFilter : IDbSeriaObjectFilter<DbScsTubeFitting>
        {
            /// <summary>
            /// Cross counterpart of the filters above, admitting only CROSS fittings.
            /// </summary>
            public bool Filter(DbScsTubeFitting obj, object currentObject)
            {
                return obj.FittingType == ScsTubeFittingTypeEnum.CROSS;
            }
        }
        /// <summary>
        /// Series as seen through IDbSeriesProvider. It reads and writes TubeSeria, so setting
        /// DbSeries replaces the tube series and leaves the angle, tee and cross series unchanged.
        /// </summary>
        public string DbSeries
        {
            get => TubeSeria;
            set => TubeSeria=value;
        }
    }
}
