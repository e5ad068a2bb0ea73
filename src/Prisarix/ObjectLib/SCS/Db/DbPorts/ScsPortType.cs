/*
 * Describes a serializable port type with a display name, a cord medium, a line count held between
 * 1 and 2, and a database id. ToString returns the name, so the type shows as its name wherever it
 * is turned into text. A shared EmptyPortType instance with default values is exposed as a static
 * property.
 */
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;
using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.ObjectLib.SCS.Db.DbPorts
{
    /// <summary>
    /// Класс типа порта
    /// </summary>
    [DataType(Name = nameof(ScsPortType), Text = ObjectLibScsLocalizationDictionary.ТипыПортов, Category = ObjectLibScsLocalizationDictionary.РабочиеМеста)]
    [Serializable]
    public class ScsPortType : IDbIdProvider
    {
        /// <summary>
        /// Computed from the localized string when the instance is created, so a new instance's
        /// name follows the language active at that moment.
        /// </summary>
        private string _portType = PlatformLocalizationDictionary.Одиночный.GetLocalizedString();

        [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.ТипПорта, Main = true, DefaultValue = ObjectLibScsLocalizationDictionary.НовыйТип)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ТипПорта, Category = PlatformLocalizationDictionary.Схемы, ReadOnly = true)]
        public string PortType { get => _portType; set => _portType = value; }
        
        /// <summary>
        /// Вернуть ToString объекта
        /// </summary>
        public override string ToString()
        {
            // Returns the stored field unchanged, so the result is null if PortType was set to
            // null.
            return _portType;
        }

        private WireCommon.Db.DbWires.CordTypeEnum _envType = WireCommon.Db.DbWires.CordTypeEnum.CUPRUM;

        [DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТипШнура, DefaultValue = WireCommon.Db.DbWires.CordTypeEnum.CUPRUM)]
        [Property(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТипШнура, Category = PlatformLocalizationDictionary.Схемы, ReadOnly = true)]
        public WireCommon.Db.DbWires.CordTypeEnum EnvType { get => _envType; set => _envType = value; }

        /// <summary>
        /// Количество линий в порте для оптики
        /// </summary>
        private int _inletCordCount = 1;

        [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.Кол_воЛинийПорта_1_2_, Category = ObjectLibScsLocalizationDictionary.ДляОптическихРазъемов)]
        [Property(Text = ObjectLibScsLocalizationDictionary.Кол_воЛинийПорта_1_2_, Category = PlatformLocalizationDictionary.Схемы, ReadOnly = true)]
        public int InletCordCount
        {
            get => _inletCordCount;
            set
            {
                // Values are clamped rather than rejected. Example: 0 or -3 becomes 1, 5 becomes
                // 2, and 1 and 2 are kept.
                if (value <= 0)
                {
                    _inletCordCount = 1;
                }
                else if (value > 2)
                {
                    _inletCordCount = 2;
                }
                else
                {
                    _inletCordCount = value;
                }
            }
        }

        /// <summary>
        /// Created once and shared. Its setters are public, so a change made through this instance
        /// is seen by every user of EmptyPortType.
        /// </summary>
        public static ScsPortType EmptyPortType { get; } = new ScsPortType();
        /// <summary>
        /// Идентификатор БД
        /// </summary>
        public int DbId { get; set; }
    }
}
