/*
 * Describes a switchgear module board as a database record. Each property is tied to a stored
 * column by its data-field attribute, and its property order and category set where it appears in
 * the property grid. The series also serves as the object's category, so changing it goes through
 * the category-changed setter. The specification column reads the spec description and falls back
 * to the name. The linked graphic supplies the property grid image.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Marked obsolete and hidden from the type list, but still registered with its converter so
    /// older databases keep loading.
    /// </summary>
    [System.Obsolete]
    [DbConverter(typeof(DbElModuleBoardShellBanConverter))]
    [DataType(Name = "ElModuleBoard", Text = ElsLocalizationDictionary.ModuleBoards, Category = ElsLocalizationDictionary.Switchgears, Visible = false)]
    public sealed class DbElModuleBoard : DbObject, IPropertyGridImageProvider, IUrlProvider, BrineRiaExplosionSafeProvider
    {
        #region Реализция IDbObject

        /// <summary>
        /// Each call replaces whatever reference an earlier call stored, and EmptyObjRef stays null
        /// until the first call.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Stored statically, so it is shared by all module boards.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Only SetEmptyObject in this class can write this, while other code can read it.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        #endregion Реализция IDbObject

        /// <summary>
        /// Starts as an empty string rather than null, so a new board reports an empty category
        /// through Category instead of null.
        /// </summary>
        private string _dbSeries = string.Empty;

        /// <summary>
        /// Order 101 places the series directly after the name, which has order 100, in the general
        /// category.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Серия, Name = "Series", Category = PlatformLocalizationDictionary.Общие)]
        public string DbSeries
        {
            get => _dbSeries;
            // Goes through the category-changed setter because the category is exactly the series.
            set => SetCategoryChangedValue(ref _dbSeries, value);
        }

        /// <summary>
        /// Has a spec-field attribute but no data-field attribute and no setter, so it is computed
        /// for the specification rather than stored.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.ОписаниеВСпецификации)]
        public string DbSpecDescriptionOrDbName
        {
            // The specification shows the spec description when set, and otherwise falls back to
            // the name.
            get
            {
                // IsNullOrEmpty treats null and an empty string alike. For example, a spec
                // description of "" with a name of "Board A" yields "Board A".
                if (!string.IsNullOrEmpty(DbSpecDescription)) return DbSpecDescription;
                // DbName starts as an empty string, so this fallback returns an empty string
                // rather than null when neither value has been set.
                return DbName;
            }
        }

        /// <summary>
        /// Main = true marks the name as the object's main field. It overrides the base DbName and
        /// starts empty.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Name = "Name", Main = true, Category = PlatformLocalizationDictionary.Общие)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// The multiline editor allows long text, and the attribute caps the description at 4096
        /// characters.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Name = "Description", Category = PlatformLocalizationDictionary.Общие, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// Leaving this empty makes DbSpecDescriptionOrDbName show the name in the specification.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеВСпецификации, Name = "SpecDescription", Category = PlatformLocalizationDictionary.Общие)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// The column is named "DbDocument", unlike the neighbouring fields whose column names drop
        /// the Db prefix.
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Документ, Name = "DbDocument", Category = PlatformLocalizationDictionary.Общие)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Code, manufacturer and URL have no initializer, so they start as null, unlike the text
        /// fields above that start as an empty string.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Код, Name = "Code", Category = PlatformLocalizationDictionary.Общие)]
        public string DbCode { get; set; }

        /// <summary>
        /// Order 106 places the manufacturer between the code and the website in the general
        /// category.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Name = "Manufacturer", Category = PlatformLocalizationDictionary.Общие)]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Uses the URL editor and, unlike the other general fields, also carries a description key
        /// in addition to its text.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.СайтПроизводителя, Name = "Url", Category = PlatformLocalizationDictionary.Общие,
               Description = PlatformLocalizationDictionary.АдресВИнтернет, EditorType = typeof(UrlEditor))]
        public string Url { get; set; }

        /// <summary>
        /// Older databases held the graphic in a column "DbImage"; that name is kept so its data
        /// maps onto this reference.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Графика, Category = PlatformLocalizationDictionary.Общие, MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        #region IPropertyGridImageProvider Members

        /// <summary>
        /// Null when no graphic is linked.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        /// <summary>
        /// Has no event data: InvokePropertyGridImageChanged passes this board as the sender and
        /// EventArgs.Empty.
        /// </summary>
        public event System.EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Callers in this class must raise this after changing the graphic, or the property grid
        /// keeps showing the old image.
        /// </summary>
        private void InvokePropertyGridImageChanged()
        {
            // The null-conditional call does nothing when no handler has subscribed.
            PropertyGridImageChanged?.Invoke(this, System.EventArgs.Empty);
        }

        #endregion IPropertyGridImageProvider Members

        /// <summary>
        /// Order 201 places the rated current after the voltage, which has order 200, in the
        /// electrical category.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Iномн, Name = "DbInom", Category = PlatformLocalizationDictionary.Электрические)]
        public double DbInom { get; set; }

        /// <summary>
        /// The label key names kA, and the value is stored under the column "ShockIkz" as a plain
        /// double with no range check.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ShortCircuitCurrent_kA, Name = "ShockIkz", Category = PlatformLocalizationDictionary.Электрические)]
        public double ShockIkz { get; set; }

        /// <summary>
        /// A new board starts at 220. Order 200 makes voltage the first electrical field, ahead of
        /// current and short-circuit current.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Vном, Name = "DbVoltage", Category = PlatformLocalizationDictionary.Электрические)]
        public double DbVoltage { get; set; } = 220;

        #region Сетевая среда

        //Точка ввода
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.CableEntry, Category = PlatformLocalizationDictionary.Сетевая_среда, DefaultValue = ElCableLeadEnum.LEAD_UP)]
        public ElCableLeadEnum CableLeadIn { get; set; }

        /// <summary>
        /// Shares order 300 with the cable entry, so the display order between the two is decided
        /// elsewhere.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Тип_прибора, Category = PlatformLocalizationDictionary.Сетевая_среда, DefaultValue = InstBoxEnum.INST_MOUNTED)]
        public InstBoxEnum DbInstType { get; set; }

        //Исполнение 
        [PropertyOrder(301)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Исполнение, Category = PlatformLocalizationDictionary.Сетевая_среда, HasResetMenuItem = true)]
        public SafeDegree DbSafeDegree { get; set; }

        // Взрывозащита - взрывобезопасный?
        [PropertyOrder(302)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.Взрывозащищенность, Category = PlatformLocalizationDictionary.Сетевая_среда,
               DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        // Взрывозащита - если взрывобезопасный - то уровень
        [PropertyOrder(303)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Уровень_взрывозащиты, Category = PlatformLocalizationDictionary.Сетевая_среда, HasResetMenuItem = true)]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        //Климатическое исполнение
        [PropertyOrder(304), DataFieldParent(Text = WireCommonLocalizationDictionary.Климатическое_исполнение,
               Category = PlatformLocalizationDictionary.Сетевая_среда, HasResetMenuItem = true)]
        public ClimateTable DbClimate { get; set; }

        //Масса

        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Name = "Mass", Category = PlatformLocalizationDictionary.Сетевая_среда)]
        public string Mass { get; set; }

        #endregion Сетевая среда

        #region Реализация категории

        /// <summary>
        /// An empty series gives an empty category.
        /// </summary>
        public override string Category => DbSeries;

        #endregion Реализация категории

        #region Геометрия

        /// <summary>
        /// Height, width and depth set no Name in their attribute, unlike most stored fields in
        /// this class.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Геометрия)]
        public double DbHeight { get; set; }

        /// <summary>
        /// Width is a plain double with no range check, like the other two dimensions.
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина, Category = PlatformLocalizationDictionary.Геометрия)]
        public double DbWidth { get; set; }

        /// <summary>
        /// Order 402 makes depth the last of the three dimensions, before the row settings at 403
        /// and 404.
        /// </summary>
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина, Category = PlatformLocalizationDictionary.Геометрия)]
        public double DbDepth { get; set; }

        #endregion Геометрия

        #region Геометрия

        /// <summary>
        /// Row count and modules per row are plain integers, and nothing here checks their range.
        /// </summary>
        [PropertyOrder(403)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.RowCount, Category = PlatformLocalizationDictionary.Геометрия)]
        public int RowCount { get; set; }

        /// <summary>
        /// Stored separately from RowCount, and nothing in this class combines the two values.
        /// </summary>
        [PropertyOrder(404)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ModuleCountInRow, Category = PlatformLocalizationDictionary.Геометрия)]
        public int ModuleCountInRow { get; set; }
        #endregion
        #region Классификация

        /// <summary>
        /// Starts empty and is the only field in the classification category, at order 500.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Код_классификатора, Category = PlatformLocalizationDictionary.Классификация)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        #endregion Классификация
    }
}
