/*
 * Defines a catalog record type for electrical boards (DbElInputBoard) with general, technical,
 * placement and size fields, plus two obsolete sealed subtypes and a tree filter for the base
 * type. It also holds a converter that moves stored DbElInputBusBoard records into DbElBoard
 * records. The converter resets a per-type map of old to new ids in
 * DbShellBanR3Converter.OldBoardIdCashe. Then, between BeginUpdateTypedSources and
 * EndUpdateTypedSources, it copies each matching record's fields and children into a new DbElBoard
 * row, saves that row, records the id pair and removes the old row.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Data.Forms;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.DbConverters;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbBoardConverter;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using static Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using System.Collections.Generic;
using System.Drawing;
#pragma warning disable CS0618

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

[Obsolete]
[ItemSerializable]
[DbConverter(typeof(DbFiderConverter))]
[DbConverter(typeof(DbElInputBusBoardShellBanConverter))]
[DbConverter(typeof(DbFiderKitItemConverter))]
[DataType(Name = "ElInputBusBoard", Text = ElsLocalizationDictionary.ШкафАВР, Category = ElsLocalizationDictionary.РаспределительныеУстройства_ШкафыАВР, Visible = false)]
public sealed class DbElInputBusBoard : DbElInputBoard, IFiderDbBusOld
{
    /// <summary>
    /// Each class here declares its own static, so this reference belongs to DbElInputBusBoard
    /// alone and is shared by all of its instances. It stays null until SetEmptyObject is called.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Child list bound through the "InputBusBoardParent" relation field and kept ordered.
    /// </summary>
    [DataFieldChild(Name = "FiderList", Text = ElsLocalizationDictionary.Fiders, RelationField = "InputBusBoardParent", EditorType = typeof(UnionsEditor), IsPrivateRef = true, Category = PlatformLocalizationDictionary.Справочники_ГруппаУправляющихПамятью, IsOrdered = true)]
    public List<DbElFider> FiderListOld { get; set; }

    /// <summary>
    /// Category always returns the series, and the setter discards its value, so a category can
    /// only be changed by changing DbSeries.
    /// </summary>
    public override string Category
    {
        get { return DbSeries; }
        set { }
    }
}

[Obsolete]
[ItemSerializable]
[DataType(Name = "ElInputAprBoard", Text = ElsLocalizationDictionary.ШкафАВР_ТипШО_ШД_, Category = ElsLocalizationDictionary.РаспределительныеУстройства_ШкафыАВР, Visible = false)]
[DbConverter(typeof(DbFiderKitItemConverter))]
public sealed class DbElInputAprBoard : DbElInputBoard
{
    public static IDbObject? EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Only the getter is overridden here, so this type's category also follows DbSeries.
    /// </summary>
    public override string Category
    {
        get { return DbSeries; }
    }

    /// <summary>
    /// Returns a new empty list on every call, whatever isReadOnly is, so this type offers no
    /// context menu commands.
    /// </summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        return new List<ContextMenuCommandItem>();
    }
}

[ItemSerializable]
public class DbElInputBoard : DbObjectKitFiderListProvider, IPropertyGridImageProvider, Prisarix.Platform.PlatformIfaces.IUrlProvider, BrineRiaExplosionSafeProvider
{
    /// <summary>
    /// Both backing fields start as empty strings, so DbName and DbSeries read as "" rather than
    /// null until they are assigned.
    /// </summary>
    private string _dbName = string.Empty;
    private string _dbSeries = string.Empty;

    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Name = "Name", Main = true, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее)]
    public override string DbName
    {
        get => _dbName;
        set
        {
            // Text is set together with the name, so the item's displayed text follows DbName.
            _dbName = value;
            Text = value;
        }
    }

    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Серия, Name = "Series", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее)]
    public string DbSeries
    {
        get => _dbSeries;
        // The sealed subtypes return DbSeries as their Category, so changing the series also
        // changes their category.
        set => SetCategoryChangedValue(ref _dbSeries, value, false);
    }

    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Name = "Description", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
    public string DbDescription { get; set; } = string.Empty;

    [PropertyOrder(103)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеСоспецификации, Name = "SpecDescription", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее)]
    public string DbSpecDescription { get; set; } = string.Empty;

    [SpecField(Text = PlatformLocalizationDictionary.ОписаниеИлиНаименование)]
    public string DbSpecDescriptionOrDbName => !string.IsNullOrEmpty(DbSpecDescription) ? DbSpecDescription : DbName;

    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодКлассификатора, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Классификационные)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КонструкторскийДокумент, Name = "DbDocument", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее)]
    public string DbDocument { get; set; } = string.Empty;

    [PropertyOrder(105)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Код, Name = "Code", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее)]
    public string DbCode { get; set; }

    [PropertyOrder(106)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Name = "Manufacturer", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее)]
    public string Manufacturer { get; set; }

    [PropertyOrder(107)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ссылка, Name = "Url", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее, Description = PlatformLocalizationDictionary.ПриДвойномНажатииОткрываетсяСсылка, EditorType = typeof(UrlEditor))]
    public string Url { get; set; }

    [DataOldImageFieldName("DbImage")]
    [PropertyOrder(120)]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Изображения, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее, MainImage = true, HasResetMenuItem = true)]
    public DbImages? DbImageRef { get; set; }

    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.U, Name = "DbVoltage", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Технические)]
    public double DbVoltage { get; set; } = 380;

    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Inom, Name = "DbInom", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Технические)]
    public double DbInom { get; set; }

    [PropertyOrder(202)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.ShortCircuitCurrent_kA, Name = "ShockIkz", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Технические)]
    public double ShockIkz { get; set; }

    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеАВР, Name = "HasABP", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Технические)]
    public bool HasABP { get; set; }

    [PropertyOrder(300)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.CableEntry, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Размещение, DefaultValue = ElCableLeadEnum.LEAD_UP)]
    public ElCableLeadEnum CableLeadIn { get; set; }

    [PropertyOrder(301)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.СтепеньЗащиты, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Размещение, HasResetMenuItem = true)]
    public SafeDegree DbSafeDegree { get; set; }

    [PropertyOrder(302)]
    [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.IsExplosionSafe, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Размещение, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
    public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

    [PropertyOrder(303)]
    [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.ВзрывозащитаУровень, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Размещение, HasResetMenuItem = true)]
    public ExplodeSafeLevel ExplodeLevel { get; set; }

    [PropertyOrder(304)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.УсловияЭксплуатацииOrClimateTable, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Размещение, HasResetMenuItem = true)]
    public ClimateTable? DbClimate { get; set; }

    [PropertyOrder(305)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Name = "Mass", Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Размещение)]
    public string Mass { get; set; }

    [PropertyOrder(400)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Габариты)]
    public double DbHeight { get; set; }

    [PropertyOrder(401)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Габариты)]
    public double DbWidth { get; set; }

    [PropertyOrder(402)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина, Category = PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Габариты)]
    public double DbDepth { get; set; }

    public override IEnumerable<Enum?> Images
    {
        // A new one-item list is built on each read.
        get { return new List<Enum?> { ElectricaImages.Shell }; }
    }

    IImageSource? IPropertyGridImageProvider.PropertyGridImage
    {
        // Returns null when no image reference is set.
        get { return DbImageRef?.Image; }
    }

    public event EventHandler? PropertyGridImageChanged;

    protected void OnPropertyGridImageChanged()
    {
        PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>
/// Registers a tree filter for DbElInputBoard by passing that type to the base constructor.
/// </summary>
[ShowControlFilter]
public sealed class DbElInputBoardShowTreeControlFilter : ShowTreeControlFilter
{
    public DbElInputBoardShowTreeControlFilter() : base(typeof(DbElInputBoard))
    {
    }
}

[Obsolete]
internal sealed class DbElInputBusBoardShellBanConverter : IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
    {
        // The map is reset before the empty check, so later lookups find an empty map for this
        // type even when there is nothing to convert.
        DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElInputBusBoard)] = new Dictionary<int, int>();
        // With no records, the method returns before it creates a progress shower or opens an
        // update bracket.
        if (dataTypedSource.DataObjects.Count == 0)
        {
            return;
        }

        var boardTable = dataTypedSource.DataSource.DataTypedSources[typeof(DbElBoard)];
        IProgressShower progressShower = CwPlatform.ResolveNotNull<IProgressShowerFactory>().CreateInstance(string.Format(ElsLocalizationDictionary.КонвертированиеШкафовАВР__0_.GetLocalizedString(), ((IItem)dataTypedSource).Text), dataTypedSource.DataObjects.Count);
        // This call is paired with EndUpdateTypedSources after Start.
        dataTypedSource.DataSource.BeginUpdateTypedSources();
        progressShower.Start(delegate(IProgressState state)
        {
            state.ProgressHeaderText = string.Format(ElsLocalizationDictionary.КонвертированиеШкафовАВР__0_.GetLocalizedString(), ((IItem)dataTypedSource).Text);
            List<IDataObject> dataObjects = new List<IDataObject>();
            // A snapshot is taken so that records can be removed from dataTypedSource while the
            // loop runs.
            dataObjects.AddRange(dataTypedSource.DataObjects);
            int converted = 0;
            int total = dataObjects.Count;
            foreach (IDataObject item in dataObjects)
            {
                state.ProgressText = ((IItem)item).Text;
                // Objects of any other type are left in place and are not counted as converted.
                if (((IItemObject)item).Object is DbElInputBusBoard inputBoard)
                {
                    CreateNewBoard(inputBoard, boardTable);
                    dataTypedSource.RemoveDataObject(item);
                    converted++;
                    // Progress is the converted count as a share of all records, truncated. For
                    // example, 3 of 8 gives 37.5, which becomes 37. If some records are not
                    // DbElInputBusBoard, the value stops below 100.
                    state.ProgressValue = (int)((double)converted / (double)total * 100.0);
                }
            }
        });
        dataTypedSource.DataSource.EndUpdateTypedSources();
    }

    /// <summary>
    /// Adds a new DbElBoard row, copies the scalar fields, appends the old board's children, saves
    /// the row, and only then records the old-to-new id pair.
    /// </summary>
    private void CreateNewBoard(DbElInputBoard inputBoard, IDataTypedSource boardTable)
    {
        IDataObject dataObject = boardTable.AddNewDataObject();
        DbElBoard dbElBoard = ((IItemObject)dataObject).Object as DbElBoard;
        SetParams(dbElBoard, inputBoard);
        // The children are appended in their current order after the existing children of the new
        // board.
        foreach (IItem child in inputBoard.Children)
        {
            ((ItemComposite)dbElBoard).Children.Add(child);
        }

        // The object is saved only after its fields and children are set, so the stored object
        // includes them.
        dataObject.SaveObject(dbElBoard);
        // Dictionary.Add throws if the same old DbId is added twice within one Convert run.
        DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElInputBusBoard)].Add(inputBoard.DbId, dbElBoard.DbId);
    }

    /// <summary>
    /// Copies the listed fields one by one and sets a fixed category and structure type. Fields not
    /// listed here, such as DbClassificatorCode, Url and HasABP, keep the values the new DbElBoard
    /// row starts with.
    /// </summary>
    private void SetParams(DbElBoard newBoard, DbElInputBoard inputBoard)
    {
        // The string is localized when the conversion runs, so the stored category text depends on
        // the language active at that time.
        newBoard.UserCategory = ElsLocalizationDictionary.ШкафыАВР.GetLocalizedString();
        newBoard.StructureType = BoardStructureType.GANGED;
        newBoard.DbName = inputBoard.DbName;
        newBoard.DbSeries = inputBoard.DbSeries;
        newBoard.DbDescription = inputBoard.DbDescription;
        newBoard.DbSpecDescription = inputBoard.DbSpecDescription;
        newBoard.DbDocument = inputBoard.DbDocument;
        newBoard.Manufacturer = inputBoard.Manufacturer;
        newBoard.DbCode = inputBoard.DbCode;
        newBoard.DbImageRef = inputBoard.DbImageRef;
        newBoard.DbVoltage = inputBoard.DbVoltage;
        newBoard.DbInom = inputBoard.DbInom;
        newBoard.ShockIkz = inputBoard.ShockIkz;
        newBoard.CableLeadIn = inputBoard.CableLeadIn;
        newBoard.DbSafeDegree = inputBoard.DbSafeDegree;
        newBoard.DbClimate = inputBoard.DbClimate;
        newBoard.IsExplosionSafe = inputBoard.IsExplosionSafe;
        newBoard.ExplodeLevel = inputBoard.ExplodeLevel;
        newBoard.Mass = inputBoard.Mass;
        newBoard.DbHeight = inputBoard.DbHeight;
        newBoard.DbWidth = inputBoard.DbWidth;
        newBoard.DbDepth = inputBoard.DbDepth;
    }

    public int PriorityLevel => 3;
}
