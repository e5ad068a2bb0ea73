/*
 * Describes a tray bolting knot configuration stored as a database kit, with one DbGcKnotStand
 * child that carries the levels and the chosen bolting or material. The StandType, LevelCount and
 * KnotType setters push their values down to that stand, clearing its table choice or resizing and
 * retyping its levels, except during database serialization, when they only store the value.
 * OnCreateInDb therefore adds the stand before it sets the first level count and knot type.
 * GetPlain searches that stand's levels and their plains, and the kit also supplies a generated
 * bitmap and a property grid image with change notification.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Data.Database_kits;
using Prisarix.Data.Localization;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Конфигурация узла крепления лотков
    /// </summary>
    [Prisarix.Studio.Reflection.ItemSerializable]
    [DataType(
        Text = WireCommonLocalizationDictionary.КонфигурацииУзловКрепления,
        Category= WireCommonLocalizationDictionary.КабеленесущиеСистемы_КрепленияЛотков)]
    [DbConverter(typeof(DbGcKnotConverter))]
    public sealed class DbScsGutterUtilitySet : DbKit, IDbScsGutterUtilitySet, IPropertyGridImageProvider, INotSpecExtraEquipment
    {
        #region поля



        /// <summary>
        /// Backs DbImageRef; the property grid image is read from it.
        /// </summary>
        DbImages _dbImageRef = null;
        readonly IPictureGenarator _pictureGenerator;
        /// <summary>
        /// Last generated picture, handed back to the generator on each Bitmap read.
        /// </summary>
        IImageSource _bitmap = null;
        /// <summary>
        /// Shown as Text and by ToString until a label is set.
        /// </summary>
        string _dbLabel = "-";
        #endregion

        #region конструктор(ы)

        public DbScsGutterUtilitySet()
        {
            // Resolved once at construction; the Bitmap getter depends on it.
            _pictureGenerator = CwPlatform.ResolveNotNull<IPictureGenarator>();
        }
        #endregion


        /// <summary>
        /// Использует картинку
        /// </summary>
        public override bool HasBitmap
        {
            get { return true; }
        }

        /// <summary>
        /// Настоящая картинка доступная для использования
        /// </summary>
        public override IImageSource Bitmap
        {
            get {


                // Regenerated on every read, with the previous image passed to the generator, and
                // the result replaces the cached one.
                _bitmap = _pictureGenerator.GeneratePicture(this, _bitmap);
                return _bitmap;

            }
              
        }

        /// <summary>
        /// Сформировать содержимое обьекта по умолчанию
        /// </summary>
        public override void OnCreateInDb()
        {
            base.OnCreateInDb();

            // The stand must be a child before the two setters below run, because outside database
            // serialization they reach it through Stand; LevelCount = 1 still calls
            // SetLevelCount(1), which creates the first level on the empty stand.
            DbGcKnotStand stand = new DbGcKnotStand();
            this.Children.Add(stand);
            LevelCount = 1;
            KnotType = ScsGcStandType.ONE_SIDE;
        }

        /// <summary>
        /// Текст для считывания
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Name = "DbDescription", Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.Спецификация, MaxLength = 4096)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Описание
        /// </summary>
        [DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Спецификация, MaxLength = 4096, EditorType = typeof(MultilineEditor))]
        [PropertyOrder(102)]
        public string DbDescription { get; set; } = string.Empty;



        /// <summary>
        /// Текст
        /// </summary>
        public override string Text
        {
            // The label is the tree text; the DbLabel setter raises OnTextChanged to refresh it.
            get { return DbLabel; }
        }
        /// <summary>
        /// Обозначение
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Name = "DbName", Text = PlatformLocalizationDictionary.Обозначение, Main = true, Category = PlatformLocalizationDictionary.Спецификация)]
        public string DbLabel
        {
            get { return _dbLabel; }
            set
            {
                _dbLabel = value;
                OnTextChanged();
            }
        }
        /// <summary>
        /// Категория
        /// </summary>
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.Спецификация, Description = PlatformLocalizationDictionary.Категория_, MaxLength = 4096, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldPrimitiveTableFieldName("PrevDbCatalog", "CurrentDbCatalog", "DbCatalog")]
        [PropertyOrder(104)]
        public string DbCatalog
        {
            get { return _dbCatalog; }
            // The same value is also copied into Category.
            set { Category = _dbCatalog = value; }
        }
        string _dbCatalog = string.Empty;
        /// <summary>
        /// Графическое представление
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(105)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.ТипГрафическогоОбозначения, Category = PlatformLocalizationDictionary.Спецификация, MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef
        {
            get { return _dbImageRef; }
            set
            {
                _dbImageRef = value;
                // Notifies listeners so the property grid reads PropertyGridImage again.
                OnPropertyGridImageChanged();
            }
        }

        /// <summary>
        /// Тип крепления ярусов
        /// </summary>
        [DatabaseSerializable]
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипКрепленияЯрусов, Category = WireCommonLocalizationDictionary.СоставКрепления, DefaultValue = DbGcKnotStandType.POST)]
        public DbGcKnotStandType StandType
        {
            get { return _standType; }
            set
            {
                _standType  = value;
                // While reading from the database the stand's table is left as stored; otherwise a
                // new stand type clears both Bolting and Material, since each table is filtered by
                // stand type and an earlier choice may not match the new one.
                if (this.IsDbSerialization) 
                    return;
                Stand.Bolting = null;
                Stand.Material = null;
            }
        }
        // The field starts as the declared default for the field, POST.
        DbGcKnotStandType _standType = DbGcKnotStandType.POST;

        /// <summary>
        /// Количество креплений
        /// </summary>
        [DatabaseSerializable]
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоКрепленийЯрусов, Category = WireCommonLocalizationDictionary.СоставКрепления, DefaultValue = DbGcKnotStandStructureType.ONE)]
        public DbGcKnotStandStructureType StructureType { get; set; }

        /// <summary>
        /// Тип несущего элемента
        /// </summary>
        [DatabaseSerializable]
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипНесущегоЭлемента, Category = WireCommonLocalizationDictionary.СоставКрепления, DefaultValue = DbGcKnotLevelType.CONSOLE)]
        public DbGcKnotLevelType LevelType { get; set; }

        /// <summary>
        /// Количество ярусов
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоЯрусов, Category = WireCommonLocalizationDictionary.СтруктураУзлаКрепления)]
        public int LevelCount
        {
            get { return _levelCount; }
            set
            {
                // Zero or negative counts are ignored and the previous count is kept, e.g. setting
                // 0 after 3 leaves 3 levels.
                if (value <= 0) return;
                _levelCount = value;
                if (this.IsDbSerialization) 
                    return;
                // Levels are resized first and the knot type applied after, so levels just added
                // also get it.
                Stand.SetLevelCount(_levelCount);
                Stand.SetLevelType(_knotType);
            }
        }
        int _levelCount = 1;

        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Односторонняя_Двухсторонняя, Category = WireCommonLocalizationDictionary.СтруктураУзлаКрепления, DefaultValue=ScsGcStandType.ONE_SIDE)]
        public ScsGcStandType KnotType
        {
            get
            {

                return _knotType;

            }
            set
            {
                _knotType = value;
                if (this.IsDbSerialization)
                    return;
                // Outside database serialization, every current level is retyped at once.
                Stand.SetLevelType(_knotType);
            }
        }

        /// <summary>
        /// Крепление
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Крепление, Category = WireCommonLocalizationDictionary.СтруктураУзлаКрепления, DefaultValue = DbGcKnotInstallType.CEIL)]
        public DbGcKnotInstallType InstallType { get; set; }

        ScsGcStandType _knotType;

        /// <summary>
        /// Стойка
        /// </summary>
        public DbGcKnotStand Stand
        {
            get {

                // The stand added in OnCreateInDb; the StandType, LevelCount and KnotType setters
                // go through it.
                return this.GetChild<DbGcKnotStand>();

            }
        }
        /// <summary>
        /// Строка для комбобоксов и других отображений
        /// </summary>
        public override string ToString()
        {
            return DbLabel;
        }

        /// <summary>
        /// Наборы иконок достуаных для идентификации обьекта дерева данных
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            get { return new List<Enum>() { Db.Images.GcKnot, }; }
        }
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.СерияНесущегоЭлемента, Category = WireCommonLocalizationDictionary.СерияКонфигурации, Visible = false)]
        [PropertyOrder(201)]
        public string Seria { get; set; } = null;


        /// <summary>
        /// Получить основу по имени и уровню
        /// </summary>
        public DbGcKnotPlain GetPlain(int levelNumber, string number)
        {
            // Linear search: first the level by its Number, which runs from 1 after renumbering,
            // then the plain by exact string equality of its Number; the first match is returned,
            // or null when either is not found.
            foreach (var level in this.Stand.Levels)
            {
                if (level.Number == levelNumber)
                {
                    foreach (var plain in level.Plains)
                    {
                        if (plain.Number == number)
                        {
                            return plain;
                        }
                    }
                }
            }
            return null;
        }


        #region INotifyPropertyGridImageChanged

        IImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            // Null when no image reference is set.
            get { return DbImageRef?.Image; }
        }

        public event EventHandler PropertyGridImageChanged;

        void OnPropertyGridImageChanged()
        {
            // Raised only from the DbImageRef setter.
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
