/*
 * Models a cable-canal mount set as a database object. It holds one DbScsCabelCanal and reads
 * every series value from that canal. Its post spacing lives in a DbCcMsMount child, which
 * OnCreateInDb adds. The ICcDbAdaptorService passed to the constructor is used by LinkToDb and by
 * the fitting-check menu command; that command calls the service and then opens a modal form over
 * CanalFittings. Six private filters narrow the fitting series lists, by fitting type, for the
 * TypeConverter attributes on the series properties. The trailing filter class only passes
 * typeof(DbCcMountSystem) to ShowTreeControlFilter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Data;
using Prisarix.Data.Forms;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.AutoFit;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Набор крепления кабелей на кабельных трассах в сооружениях.
    /// </summary>
    [ItemSerializable]
    [DataType(Text = WireCommonLocalizationDictionary.КонфигурацииТрассНастенныхКоробов,
        Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_КонфигурацииКНС)]
    [EvosProduct(typeof(DbDefaultLinearEvosProductPublisher<DbCcMountSystem>))]
    public sealed class DbCcMountSystem : DbCcMountFireProofMountSystem
    {
        /// <summary>
        /// Assigned once in the constructor and never null afterwards. LinkToDb and the
        /// fitting-check handler both use it.
        /// </summary>
        private readonly ICcDbAdaptorService _ccDbAdaptorService;

        /// <summary>
        /// Количество перегородок.
        /// </summary>
        [PropertyOrder(103)]
        [Property(
            Text = WireCommonLocalizationDictionary.Кол_воПерегородок,
            Category = WireCommonLocalizationDictionary.Короб)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воПерегородок,
            Category = WireCommonLocalizationDictionary.Короб)]
        public double PartitionCount { get; set; } = 1;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DbCcMountSystem(ICcDbAdaptorService ccDbAdaptorService)
        {
            // Rejecting a null service here means neither LinkToDb nor LinkItemClick needs to
            // check it later.
            Guard.ThrowIf.Argument.IsNull(ccDbAdaptorService, nameof(ccDbAdaptorService));
            // The parameterless constructor reaches this line with the service resolved from
            // CwPlatform.
            _ccDbAdaptorService = ccDbAdaptorService;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DbCcMountSystem() : this(
            CwPlatform.ResolveNotNull<ICcDbAdaptorService>())
        {
        }

        /// <summary>
        /// Устанавливает кабельный канал.
        /// </summary>
        /// <param name="canal"></param>
        public override void SetCanal(object canal)
        {
            // The as-cast turns anything that is not a DbScsCabelCanal, including null, into null.
            // That clears CableCanal, and every series property below then returns an empty
            // string.
            CableCanal = canal as DbScsCabelCanal;
        }

        /// <inheritdoc />
        public override void OnCreateInDb()
        {
            // Mount finds this child by type. Until a DbCcMsMount child exists, PostDistance reads
            // as 1 and ignores writes.
            DbCcMsMount mount = new DbCcMsMount();
            // Only one mount is added here, and GetChild in Mount is what reads it back.
            Children.Add(mount);
        }

        /// <inheritdoc />
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();
            // Base items are added first, so the check command always comes after them.
            items.AddRange(base.GetMenuItems(isReadOnly));

            // In read-only mode the list holds only the base items.
            if (!isReadOnly)
            {
                // The command's click runs LinkItemClick, which links through the adaptor and then
                // shows the check dialog.
                ContextMenuCommandItem launchItem = new ContextMenuCommandItem("_checkFittingAutoselection")
                {
                    Text = LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.ПроверитьПодборСоединительныхЭлементов),
                    Image = Prisarix.ObjectLib.WireCommon.Db.Images.ChooseButton,
                    ClickDelegate = LinkItemClick
                };
                items.Add(launchItem);
            }

            return items;
        }

        /// <summary>
        /// Обработчик клика по кнопке жесткого подбора соединительных элементов.
        /// </summary>
        /// <param name="eventArgs"></param>
        private void LinkItemClick(MenuItemClickEventArgs eventArgs)
        {
            // The adaptor runs before the form is built, so the dialog shows CanalFittings as it
            // stands after this call.
            _ccDbAdaptorService.LinkToDbCc(this);

            // The Upp panel's tool strip is hidden, and the caption is the localized fitting-check
            // title.
            UppForm form = new UppForm
            {
                Text = LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.ПроверкаПодбораСоединительныхЭлементов),
                Upp =
                {
                    ShowToolStrip = false
                }
            };
            // The same CanalFittings instance is handed to the form, not a copy made here.
            form.SelectObject(this.CanalFittings);
            // The form is modal, and its owner comes from the resolved IDialogStack.
            form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
        }

        /// <summary>
        /// Состав выбранных элементов подбора.
        /// </summary>
        public CableCanalFittings CanalFittings { get; set; }

        /// <summary>
        /// Кабельный канал.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Короб,
            Category = WireCommonLocalizationDictionary.Короб,
            HasResetMenuItem = true)]
        [Property(
            Text = WireCommonLocalizationDictionary.Короб_,
            Category = WireCommonLocalizationDictionary.Короб,
            EditorType = typeof(DbEditorExistObjectNotFiltred))]
        public DbScsCabelCanal CableCanal { get; set; }

        /// <summary>
        /// Возвращает крепление системы.
        /// </summary>
        public DbCcMsMount Mount
        {
            // Searches Children on every access. It yields null while the set has no DbCcMsMount
            // child.
            get { return GetChild<DbCcMsMount>(); }
        }

        /// <inheritdoc />
        public override void LinkToDb()
        {
            // Makes the same adaptor call as the fitting-check command, but opens no dialog.
            _ccDbAdaptorService.LinkToDbCc(this);
        }

        /// <inheritdoc />
        public override double PostDistance
        {
            // Falls back to 1 when there is no mount child, which matches the mount's own default.
            // For example, a fresh set before OnCreateInDb reports 1.
            get { return Mount?.PostDistance ?? 1; }
            set
            {
                // Without a mount child the assigned value is lost. With one, the mount's setter
                // turns 0 or a negative number into 1.
                if (Mount != null)
                {
                    Mount.PostDistance = value;
                }
            }
        }

        /// <summary>
        /// Серия кабельного канала.
        /// </summary>
        [PropertyOrder(200)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsCabelCanal>))]
        public string CcSeria
        {
            // NotSerialize keeps this value out of storage; it is always derived from the current
            // CableCanal.
            get
            {
                // No canal selected gives an empty string rather than null.
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
            // Assigned values are discarded, so the shown series changes only when another canal
            // is chosen.
            set { }
        }

        /// <summary>
        /// Серия крышки кабельного канала.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbCableCanalCover>))]
        public string CcCoverSeria
        {
            // Reports the canal's own DbSeries, the same value as CcSeria. The converter decides
            // only which list is offered, here DbCableCanalCover series.
            get
            {
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
            // Discards assignments, as in CcSeria.
            set { }
        }

        /// <summary>
        /// Серия перегородки кабельного канала.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbCableCanalPartition>))]
        public string CcPartitionSeria
        {
            // Shows the canal's DbSeries as well. The converter offers DbCableCanalPartition
            // series.
            get
            {
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
            // Discards assignments, as in CcSeria.
            set { }
        }

        #region Типоразмеры соединительных элементов кабельного канала

        /// <summary>
        /// Серия подключаемых соединительных элементов плоский угол.
        /// </summary>
        [PropertyOrder(201)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsCableFitting, DbScsCcPlainAngleSeriaFilter>))]
        public string PlainAngleSeria
        {
            // Get-only. The converter lists DbScsCableFitting series narrowed by
            // DbScsCcPlainAngleSeriaFilter, while the value shown is the canal's DbSeries.
            get
            {
                // A missing canal yields an empty string here and in the five fitting series
                // properties that follow.
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
        }

        /// <summary>
        /// Серия подключаемых соединительных элементов внутренний угол.
        /// </summary>
        [PropertyOrder(202)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsCableFitting, DbScsCcInsideAngleSeriaFilter>))]
        public string InsideAngleSeria
        {
            // Same pattern, with the list narrowed to inside-angle fittings.
            get
            {
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
        }

        /// <summary>
        /// Серия подключаемых соединительных элементов внешний угол.
        /// </summary>
        [PropertyOrder(203)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsCableFitting, DbScsCcOutsideAngleSeriaFilter>))]
        public string OutsideAngleSeria
        {
            // Same pattern, with the list narrowed to outside-angle fittings.
            get
            {
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
        }

        /// <summary>
        /// Серия подключаемых соединительных элементов тройник.
        /// </summary>
        [PropertyOrder(204)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsCableFitting, DbScsCcTripleSeriaFilter>))]
        public string TripleSeria
        {
            // Same pattern, with the list narrowed to tee fittings.
            get
            {
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
        }

        /// <summary>
        /// Серия подключаемых соединительных элементов заглушка.
        /// </summary>
        [PropertyOrder(205)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsCableFitting, DbScsCcCorkSeriaFilter>))]
        public string CorkSeria
        {
            // Same pattern, with the list narrowed to cork fittings.
            get
            {
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
        }

        /// <summary>
        /// Серия подключаемых соединительных элементов муфта.
        /// </summary>
        [PropertyOrder(206)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsCableFitting, DbScsCcJointSeriaFilter>))]
        public string JointSeria
        {
            // Same pattern, with the list narrowed to joint fittings.
            get
            {
                if (CableCanal == null)
                    return string.Empty;
                return CableCanal.DbSeries;
            }
        }

        #endregion

        #region Отображение по две картинки на элементе дерева

        /// <inheritdoc />
        public override IEnumerable<Enum> Images
        {
            get
            {
                // The tree shows a single image for the set.
                List<Enum> images = new List<Enum>();
                // Enum.Parse looks up the member by its name in the Images enum and throws
                // ArgumentException if no such member exists.
                images.Add((Enum)Enum.Parse(typeof(Images), "CcMountSystem"));
                return images;
            }
        }

        #endregion

        #region Автоматический подбор соединительных элементов

        /// <summary>
        /// Параметр отключен/включен автоматический подбор соединительных элементов.
        /// </summary>
        public static bool AutomaticallyCalculatePost { get; } = true;

        /// <summary>
        /// Фильтр соединительных элементов, относящихся к плоским углам.
        /// </summary>
        private class DbScsCcPlainAngleSeriaFilter : IDbSeriaObjectFilter<DbScsCableFitting>
        {
            #region Implementation of IDbSeriaObjectFilter<in DbScsCableFitting>

            /// <inheritdoc />
            public bool Filter(DbScsCableFitting fitting, object currentObject)
            {
                // Keeps only plain-angle fittings. currentObject is not read, so the result
                // depends on the fitting alone, and the same holds for the five filters below.
                return fitting.FittingType == ScsCableFittingTypeEnum.PLAIN_ANGLE;
            }

            #endregion
        }

        /// <summary>
        /// Фильтр соединительных элементов, относящихся к внутренним углам.
        /// </summary>
        private class DbScsCcInsideAngleSeriaFilter : IDbSeriaObjectFilter<DbScsCableFitting>
        {
            #region Implementation of IDbSeriaObjectFilter<in DbScsCableFitting>

            /// <inheritdoc />
            public bool Filter(DbScsCableFitting fitting, object currentObject)
            {
                // Keeps only fittings whose type is INSIDE_ANGLE.
                return fitting.FittingType == ScsCableFittingTypeEnum.INSIDE_ANGLE;
            }

            #endregion
        }

        /// <summary>
        /// Фильтр соединительных элементов, относящихся к внешним углам.
        /// </summary>
        private class DbScsCcOutsideAngleSeriaFilter : IDbSeriaObjectFilter<DbScsCableFitting>
        {
            #region Implementation of IDbSeriaObjectFilter<in DbScsCableFitting>

            /// <inheritdoc />
            public bool Filter(DbScsCableFitting fitting, object currentObject)
            {
                // Keeps only fittings whose type is OUTSIDE_ANGLE.
                return fitting.FittingType == ScsCableFittingTypeEnum.OUTSIDE_ANGLE;
            }

            #endregion
        }

        /// <summary>
        /// Фильтр соединительных элементов, относящихся к тройникам.
        /// </summary>
        private class DbScsCcTripleSeriaFilter : IDbSeriaObjectFilter<DbScsCableFitting>
        {
            #region Implementation of IDbSeriaObjectFilter<in DbScsCableFitting>

            /// <inheritdoc />
            public bool Filter(DbScsCableFitting fitting, object currentObject)
            {
                // Keeps only fittings whose type is TRIPLE.
                return fitting.FittingType == ScsCableFittingTypeEnum.TRIPLE;
            }

            #endregion
        }

        /// <summary>
        /// Фильтр соединительных элементов, относящихся к заглушкам.
        /// </summary>
        private class DbScsCcCorkSeriaFilter : IDbSeriaObjectFilter<DbScsCableFitting>
        {
            #region Implementation of IDbSeriaObjectFilter<in DbScsCableFitting>

            /// <inheritdoc />
            public bool Filter(DbScsCableFitting fitting, object currentObject)
            {
                // Keeps only fittings whose type is CORK.
                return fitting.FittingType == ScsCableFittingTypeEnum.CORK;
            }

            #endregion
        }

        /// <summary>
        /// Фильтр соединительных элементов, относящихся к муфтам.
        /// </summary>
        private sealed class DbScsCcJointSeriaFilter : IDbSeriaObjectFilter<DbScsCableFitting>
        {
            #region Implementation of IDbSeriaObjectFilter<in DbScsCableFitting>

            /// <inheritdoc />
            public bool Filter(DbScsCableFitting fitting, object currentObject)
            {
                // Keeps only fittings whose type is JOINT.
                return fitting.FittingType == ScsCableFittingTypeEnum.JOINT;
            }

            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Фильтр на размещение пользовательского контрола на моменте создания элемента.
    /// </summary>
    [ShowControlFilter]
    public sealed class DbCcMountSystemShowTreeControlFilter : ShowTreeControlFilter
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public DbCcMountSystemShowTreeControlFilter() : base(typeof(DbCcMountSystem))
        {
        }
    }
}
