/*
 * Holds the obsolete combined catalog entry in which one type stands for either a cable canal
 * cover or a partition, chosen by CanalSupplement. The DbConverter attribute registers the
 * converter declared alongside it. Category gains a cover or partition subfolder based on that
 * choice. During conversion, DbСcCoverAndPartitionConverter walks every stored object of this type
 * and asks ConvertToNewUnit for a DbCableCanalCover or DbCableCanalPartition. It saves each result
 * into the data source for the new type and finally empties the source it read from.
 */
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;
using Prisarix.ObjectLib.WireCommon.Db.MeasureUnit;
using Prisarix.ObjectLib.WireCommon.Canals.PropertyBuilder;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment
{
    /// <summary>
    /// Сопутствующие элементы кабельного канала
    /// </summary>
    [DbConverter(typeof(DbСcCoverAndPartitionConverter))]
    [DataType(Name = "ScsCableCanalSupplement", Text = WireCommonLocalizationDictionary.Короба_крышки_Перегородки_, Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Короба, Visible = false)]
    [Obsolete]
    public sealed class DbScsCableCanalSupplement : DbAcadDbData, INotSpecExtraEquipment, IDbScsCableCanalSupplement
    {
        #region Override methods

        /// <summary>
        /// Устанавливает значение для свойства "Пустой объект"
        /// </summary>
        /// <param name="emptyObject"> Объект "Пустой объект" </param>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The reference is static, so it is shared by every instance of this type, and the
            // last call wins.
            EmptyObjRef = emptyObject;
        }

        #region Properties

        /// <summary>
        /// Объект "Пустой объект"
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        #endregion

        #endregion

        #region Вкладка "Основные"

        /// <summary>
        /// Тип элемента короба кабельного канала: перегородка, крышка.
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента, Category = PlatformLocalizationDictionary.Специф, DefaultValue = ScsCanalSupplementEnum.COVER)]
        public ScsCanalSupplementEnum CanalSupplement
        {
            get => _canalSupplement;
            // Category is computed from this value, and the write goes through
            // SetCategoryChangedValue with the backing field passed by reference.
            set => SetCategoryChangedValue(ref _canalSupplement, value);
        }

        /// <summary>
        /// Высота перегородки
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВысотаПерегородки_Мм, Category = PlatformLocalizationDictionary.Размеры)]
        public double PartitionHeight { get; set; }

        /// <summary>
        /// Ширина крышки
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаКрышки_Мм, Category = PlatformLocalizationDictionary.Размеры)]
        public double CoverWidth { get; set; }

        /// <summary>
        /// Длина крышки
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаКрышки_Мм, Category = PlatformLocalizationDictionary.Размеры)]
        public double CoverLength
        {
            // Returns the stored value unchanged; here the fallback is applied on write only, the
            // reverse of DbCableCanalCover.CoverLength.
            get => _coverLength;
            // Zero or negative input stores 1.0, so setting -2 reads back as 1.0.
            set => _coverLength = value <= 0.0 ? 1.0 : value;
        }

        /// <summary>
        /// Масса
        /// </summary>
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса_Кг, Category = PlatformLocalizationDictionary.Специф)]
        public override string Mass { get; set; } = string.Empty;

        #endregion

        #region Overrides

        /// <summary>
        /// Категория
        /// </summary>
        public override string Category
        {
            get
            {
                // Appends a subfolder to the base category after a backslash: with base category
                // C, a cover reads C\ followed by the localized cover folder name, and a partition
                // reads C\ followed by the localized partition folder name.
                switch (CanalSupplement)
                {
                    case ScsCanalSupplementEnum.COVER:
                        return $"{base.Category}\\{WireCommonLocalizationDictionary.Крышки.GetLocalizedString()}";
                    case ScsCanalSupplementEnum.PARTITION:
                        return $"{base.Category}\\{WireCommonLocalizationDictionary.Перегородки.GetLocalizedString()}";
                    // Any other enum value, including one cast from an undefined number, keeps the
                    // base category unchanged.
                    default:
                        return base.Category;
                }
            }
        }

        /// <summary>
        /// Перегруженный метод ToString()
        /// </summary>
        /// <returns>Строковое значение объекта</returns>
        public override string ToString() => DbName;

        #endregion
        #region Private

        private ScsCanalSupplementEnum _canalSupplement;

        /// <summary>
        /// Starts at 1.0, consistent with the write-side fallback.
        /// </summary>
        private double _coverLength = 1.0;

        #endregion

        #region IntreOverride

        /// <summary>
        /// Internal, so it can be called only from within this assembly, as
        /// DbСcCoverAndPartitionConverter does. It returns a new cover or partition object, or null
        /// for an unrecognized CanalSupplement.
        /// </summary>
        internal object ConvertToNewUnit()
        {
            switch (CanalSupplement)
            {
                case ScsCanalSupplementEnum.COVER:
                    var cover = new DbCableCanalCover();
                    // SetDbDataFrom is called with this entry before the type-specific fields are
                    // set, so the assignments below come after whatever it writes.
                    cover.SetDbDataFrom(this);
                    // Packaging is set to one unit per box, since this entry has no packaging
                    // fields of its own.
                    cover.CountPerBox = 1.0;
                    cover.CoverWidth = CoverWidth;
                    // The length is passed on as stored; the new cover reads a non-positive value
                    // as 1.0.
                    cover.CoverLength = CoverLength;
                    cover.Mass = Mass;
                    return cover;
                case ScsCanalSupplementEnum.PARTITION:
                    var partition = new DbCableCanalPartition();
                    partition.SetDbDataFrom(this);
                    partition.CountPerBox = 1.0;
                    // The partition height moves to Height, and Length is set to 0.0 because this
                    // entry holds no partition length.
                    partition.Height = PartitionHeight;
                    partition.Length = 0.0;
                    partition.Mass = Mass;
                    return partition;
            }
            // Reached for CanalSupplement values other than COVER and PARTITION; the converter
            // then saves nothing for that entry.
            return null;
        }
        #endregion
    }

    /// <summary>
    /// Registered through the DbConverter attribute on DbScsCableCanalSupplement, with
    /// PriorityLevel 0.
    /// </summary>
    [Obsolete]
    public sealed class DbСcCoverAndPartitionConverter : IDbConverter
    {
        /// <summary>
        /// Преобразует данные на основе указанного источника данных.
        /// </summary>
        /// <param name="dataTypedSource"> Источник данных. </param>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // Target sources are looked up lazily, so a table holding only covers never fetches
            // the partition source, and each lookup happens at most once per call.
            IDataTypedSource coverSource = null;
            IDataTypedSource partitionSource = null;
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                // Objects of any other type are skipped.
                if (dataObject.Object is DbScsCableCanalSupplement oldDbScsCableCanalSupplementObj)
                {
                    object newDbObj = oldDbScsCableCanalSupplementObj.ConvertToNewUnit();
                    // A null result matches neither type check, so nothing is saved for it.
                    if (newDbObj is DbCableCanalCover)
                    {
                        if (coverSource == null)
                        {
                            // The typed source must also implement IDataSourceProvider, otherwise
                            // this cast throws InvalidCastException. The sibling source for the
                            // new type is then found by type in the parent data source.
                            coverSource = ((IDataSourceProvider)dataTypedSource)
                                .DataSource
                                .DataTypedSources[typeof(DbCableCanalCover)];
                        }
                        // Each converted object is saved into a fresh data object added to the
                        // target source.
                        coverSource.AddNewDataObject().SaveObject(newDbObj);
                    }
                    if (newDbObj is DbCableCanalPartition)
                    {
                        if (partitionSource == null)
                        {
                            // Same lookup as for covers, keyed by the partition type instead.
                            partitionSource = ((IDataSourceProvider)dataTypedSource)
                                .DataSource
                                .DataTypedSources[typeof(DbCableCanalPartition)];
                        }
                        partitionSource.AddNewDataObject().SaveObject(newDbObj);
                    }
                }
            }
            // Clear runs only after the loop, so every entry is read before the source is emptied.
            // Entries that produced no new object are removed as well.
            dataTypedSource.Clear();
        }

        /// <summary>
        /// Приоритет конвертации
        /// </summary>
        public int PriorityLevel => 0;
    }
}
