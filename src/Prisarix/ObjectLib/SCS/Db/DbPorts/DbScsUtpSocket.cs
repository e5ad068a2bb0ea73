/*
 * Specializes the port object into a socket whose kind, held in UtpSocketType, controls both which
 * properties are shown and how the port count behaves. Setting the kind to module forces the count
 * to 1. Setting any kind other than module or pre-assembled workplace resets the count to 0. While
 * the kind is module, direct writes to PortCount are ignored. Visibility of the other-type text,
 * cable system type, port type and port count is left to filter classes keyed on the same kind.
 * Category prefixes the base category, which is the series, with a localized label for the kind or
 * with OtherType.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.ObjectLib.SCS.Db.Localization;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using static Prisarix.Platform.Localization.LocalizationManager;

namespace Prisarix.ObjectLib.SCS.Db.DbPorts
{
    /// <summary>
    /// Класс с логикой и свойствами для объекта БД информационной Ethernet розетки
    /// </summary>
    [DataType(Name = "ScsUtpSocket", Text = ObjectLibScsLocalizationDictionary.РозеткиТелекоммуникационные, Category = ObjectLibScsLocalizationDictionary.РабочиеМеста, Icon = Images.connector)]
    [DataTypeOldName("Розетка информационная UTP")]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbScsPortObject>))]
    public sealed class DbScsUtpSocket : DbScsPortObject, IDbScsUtpSocket
    {
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The value is static, so it is shared by all sockets and each call overwrites it.
            DbScsUtpSocket.EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        #region EditMode Properties

        [PropertyOrder(202), DataFieldPrimitive(Text =  ObjectLibScsLocalizationDictionary.ТипРозетки, DefaultValue = ScsUtpSocketTypeEnum.SUPPORT, Category = PlatformLocalizationDictionary.Общие)]
        public ScsUtpSocketTypeEnum UtpSocketType
        {
            get { return _utpSocketType; }
            set
            {
                // The stored kind changes first and the count is adjusted afterwards. The count is
                // written to base.PortCount directly, which bypasses the override that refuses
                // writes while the kind is module.
                SetCategoryChangedValue(ref _utpSocketType, value);
                //Событие - Изменился тип розетки
                if (value == ScsUtpSocketTypeEnum.MODUL)
                {
                    // Example: switching to module from a kind with a count of 4 leaves a count of
                    // 1.
                    base.PortCount = 1;
                }
                else if (value != ScsUtpSocketTypeEnum.PRE_ASSEMBLED_WORK_PLACE)
                {
                    // Pre-assembled workplace is the only kind that keeps whatever count it had.
                    // For example, switching to it from module keeps 1.
                    base.PortCount = 0;
                }
            }
        }
        /// <summary>
        /// The SUPPORT default matches the DefaultValue in the attribute on UtpSocketType.
        /// </summary>
        private ScsUtpSocketTypeEnum _utpSocketType = ScsUtpSocketTypeEnum.SUPPORT;

        /// <summary>
        /// Shown only when the kind is OTHER, and in that case its text becomes the category
        /// prefix.
        /// </summary>
        [DynamicPropertyFilter(typeof(DbPorts.PropertyVisible.PropertyVisible.UtpSocketTypeIsOther))]
        [PropertyOrder(203), DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.ТипРозетки_, DefaultValue = ScsUtpSocketTypeEnum.SUPPORT, Category = PlatformLocalizationDictionary.Общие)]
        public string OtherType
        {
            get { return _otherType; }
            set { SetCategoryChangedValue(ref _otherType, value); }
        }
        /// <summary>
        /// Empty by default, so an OTHER socket with no text gets just the base category.
        /// </summary>
        private string _otherType = string.Empty;

        [DynamicPropertyFilter(typeof(DbPorts.PropertyVisible.PropertyVisible.UtpSocketTypeIsModuleOrPreAssembled))]
        [PropertyOrder(204), DataFieldParent(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТипыКабельныхСистем, HasResetMenuItem = true, Category = PlatformLocalizationDictionary.Общие)]
        public WireCommon.Db.DbWires.ScsCableSystemType CableSystemType { get; set; }

        /// <summary>
        /// Overridden to attach the visibility filter. Values are kept in this auto-property's own
        /// storage rather than in the base one.
        /// </summary>
        [DynamicPropertyFilter(typeof(DbPorts.PropertyVisible.PropertyVisible.UtpSocketTypeIsModuleOrPreAssembled))]
        [PropertyOrder(205), DataFieldParent(Text = ObjectLibScsLocalizationDictionary.ТипыПортов, HasResetMenuItem = true, Category = PlatformLocalizationDictionary.Общие)]
        public override ScsPortType PortType { get; set; }

        [DynamicPropertyFilter(typeof(DbPorts.PropertyVisible.PropertyVisible.UtpSocketTypeIsModuleOrPreAssembled))]
        [PropertyOrder(206), DataFieldPrimitive(Text =  ObjectLibScsLocalizationDictionary.Кол_воПортов_роз_Частей, Category = PlatformLocalizationDictionary.Общие)]
        public override int PortCount
        {
            get { return base.PortCount; }
            // While the kind is MODUL, writes are dropped without notice, so the count stays at
            // the 1 set by UtpSocketType. For other kinds, the value is stored as given with no
            // range check.
            set { if (UtpSocketType != ScsUtpSocketTypeEnum.MODUL) { base.PortCount = value; } }
    }

        #endregion //EditMode Properties

        #region Category

        /// <summary>
        /// Категория
        /// </summary>
        public override string Category
        {
            get
            {
                string temp;
                // Each case chooses a prefix. Any kind not listed falls to default and gets an
                // empty prefix.
                switch (UtpSocketType)
                {
                    case ScsUtpSocketTypeEnum.SUPPORT: temp = GetLocalizedString<WireCommon.Db.Localization.WireCommonLocalizationDictionary>(WireCommon.Db.Localization.WireCommonLocalizationDictionary.Подрозетник); break;
                    case ScsUtpSocketTypeEnum.FRAME: temp = GetLocalizedString<WireCommon.Db.Localization.WireCommonLocalizationDictionary>(WireCommon.Db.Localization.WireCommonLocalizationDictionary.Рамка); break;
                    case ScsUtpSocketTypeEnum.MODUL: temp = GetLocalizedString<ObjectLibScsLocalizationDictionary>(ObjectLibScsLocalizationDictionary.Модули); break;
                    case ScsUtpSocketTypeEnum.ADAPTER: temp = GetLocalizedString<ObjectLibScsLocalizationDictionary>(ObjectLibScsLocalizationDictionary.Адаптеры); break;
                    case ScsUtpSocketTypeEnum.SUB_SOCKET: temp = GetLocalizedString<ObjectLibScsLocalizationDictionary>(ObjectLibScsLocalizationDictionary.Подрозетники); break;
                    case ScsUtpSocketTypeEnum.PRE_ASSEMBLED_WORK_PLACE: temp = GetLocalizedString<ObjectLibScsLocalizationDictionary>(ObjectLibScsLocalizationDictionary.ПредсобранноеРабочееМесто); break;
                    case ScsUtpSocketTypeEnum.OTHER: temp = OtherType; break;
                    default: temp = string.Empty; break;
                }

                // An empty or null prefix leaves only the base category, which is the series.
                // Example: FRAME with series "S1" gives the localized frame label followed by
                // "\S1". OTHER with an empty OtherType gives just "S1".
                temp = string.IsNullOrEmpty(temp) ? base.Category : temp + @"\" + base.Category;

                return temp;
            }
        }

        #endregion Category
    }
}
