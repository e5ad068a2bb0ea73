/*
 * Builds a catalogue kit of fire-resistant cable lines and the record items it holds, then checks
 * parts against it. FireProofCableSystem adds empty cable, cable-carrying element, mounting box
 * and material records to its Children through its context menu. Each record's link menu item
 * opens a database picker, copies the picked object's document designation into RecordNumber and
 * tells the owning kit its structure changed. The IsCompatible methods then compare a wire mark's,
 * canal's or given document string with the RecordNumber of records of the matching type, so
 * RecordNumber is the key shared by both paths.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;

/// <summary>
/// Описывает одну запись про кабель в разделе огнестойкие кабели
/// </summary>
[ItemSerializable]
public sealed class DbFireProofCableRecordKitItem : DbFireProofRecordKitItem
{
    /// <summary>
    /// Номинальное рабочее напряжение сети(В)
    /// </summary>
    [PropertyOrder(102)]
    [DatabaseSerializable]
    [Property(Text = WireCommonLocalizationDictionary.НоминальноеРабочееНапряжение, Category = PlatformLocalizationDictionary.Имя)]
    public int NominalVoltage { get; set; }

    /// <summary>
    /// Время сохранения работоспособности в условиях пожара (мин.)
    /// </summary>
    [PropertyOrder(103)]
    [DatabaseSerializable]
    [Property(Text = WireCommonLocalizationDictionary.ВремяСохраненияРаботоспособности, Category = PlatformLocalizationDictionary.Имя)]
    public int WorkTime { get; set; }

    /// <summary>
    /// A new one-item list is built on every read, so callers can't alter a shared list.
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum>() { WireCommon.Db.Images.AddCable };

    public override string Category => WireCommonLocalizationDictionary.ОгнестойкиеКабели.GetLocalizedString<WireCommonLocalizationDictionary>();

    /// <summary>
    /// The picker call uses the element-mark type; cancelling or picking something else leaves the
    /// record as it was, and nothing is saved.
    /// </summary>
    protected override void LinkToDb(MenuItemClickEventArgs args)
    {
        IDatabaseProxyComponent databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        Guard.ThrowIf.Variable.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
        if (databaseProxyComponent.SelectDbObject(typeof(ElWireMark), -1) is not ElWireMark wireMark) return;

        // Setting RecordNumber raises a text change through the base setter; the description and
        // voltage setters raise nothing themselves, so SaveDataObject below is the only other
        // notice.
        RecordNumber = wireMark.DbDocument;
        RecordDescription = wireMark.MarkName;
        // NominalVoltage is documented in volts, so the mark's Voltage is scaled by 1000 and the
        // int cast drops any fraction: a Voltage of 1 gives 1000.
        NominalVoltage = (int)(wireMark.Voltage * 1000);
        SaveDataObject();
    }
}

/// <summary>
/// Описывает один материал огнезащиты в разделе огнестойкие материалы
/// </summary>
[ItemSerializable]
public sealed class DbFireProofMaterialRecordKitItem : DbFireProofRecordKitItem
{
    /// <summary>
    /// Material records show only the designation, because LinkToDb here fills RecordNumber alone
    /// and RecordDescription stays empty.
    /// </summary>
    public override string Text => RecordNumber!;

    public override IEnumerable<Enum> Images => new List<Enum>() { WireCommon.Db.Images.AddFpMaterial };

    public override string Category => WireCommonLocalizationDictionary.ОгнестойкиеМатириалы.GetLocalizedString<WireCommonLocalizationDictionary>();

    protected override void LinkToDb(MenuItemClickEventArgs args)
    {
        IDatabaseProxyComponent databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        Guard.ThrowIf.Variable.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
        // Only the designation is copied; a cancelled or non-material pick returns before any
        // change.
        if (databaseProxyComponent.SelectDbObject(typeof(DbCaeMaterialUtility)) is not DbCaeMaterialUtility m) return;

        RecordNumber = m.DbDocument;
        SaveDataObject();
    }
}

/// <summary>
/// Описывает одну запись о относящейся к кабельному тракту в разделе огнестойкие кабельные элементы
/// </summary>
[ItemSerializable]
public sealed class DbFireProofCableTraceElementRecordKitItem : DbFireProofRecordKitItem
{
    public override IEnumerable<Enum> Images => new List<Enum>() { WireCommon.Db.Images.AddFpCanalElement };

    public override string Category => WireCommonLocalizationDictionary.КабеленесущиеЭлементы.GetLocalizedString<WireCommonLocalizationDictionary>();

    protected override void LinkToDb(MenuItemClickEventArgs args)
    {
        IDatabaseProxyComponent databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        Guard.ThrowIf.Variable.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));

        // The picker is limited to tube, gutter and cable canal types, which are the three cases
        // the description logic below handles.
        List<Type> tp = new List<Type>
        {
            typeof(DbScsTubeCanal),
            typeof(DbScsGutterCanal),
            typeof(DbScsCabelCanal)
        };
        // A null result means the user closed the picker without a choice.
        IDataObject? dataObject = databaseProxyComponent.SelectDataObject(tp);
        if (dataObject == null) return;
        // The null check below still runs despite the suppression operator, so a load that yields
        // no canal leaves the record unchanged.
        DbScsCanal? dbCanal = dataObject.LoadObject<DbScsCanal>(false)!;
        if (dbCanal == null) return;

        RecordNumber = dbCanal.DbDocument;
        // The three checks are independent, so the description becomes a localized kind word, a
        // space and the manufacturer. A tube from maker M gives "<tube word> M"; a canal of any
        // other type keeps its old description.
        if (dbCanal is DbScsTubeCanal) RecordDescription = WireCommonLocalizationDictionary.Труба.GetLocalizedString<WireCommonLocalizationDictionary>() + " " + dbCanal.Manufacturer;
        if (dbCanal is DbScsGutterCanal) RecordDescription = WireCommonLocalizationDictionary.Лоток.GetLocalizedString<WireCommonLocalizationDictionary>() + " " + dbCanal.Manufacturer;
        if (dbCanal is DbScsCabelCanal) RecordDescription = WireCommonLocalizationDictionary.Canal.GetLocalizedString<WireCommonLocalizationDictionary>() + " " + dbCanal.Manufacturer;
        SaveDataObject();
    }
}

/// <summary>
/// Опписывает одну запись про короку в разделке огнестойкие коробки
/// </summary>
[ItemSerializable]
public sealed class DbFireProofMountingBoxRecordKitItem : DbFireProofRecordKitItem
{
    public override IEnumerable<Enum> Images => new List<Enum>() { WireCommon.Db.Images.AddFpBox };

    public override string Category => WireCommonLocalizationDictionary.КоробкиМонтажныеОгнестойкие.GetLocalizedString<WireCommonLocalizationDictionary>();

    protected override void LinkToDb(MenuItemClickEventArgs args)
    {
        IDatabaseProxyComponent databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        Guard.ThrowIf.Variable.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));

        // The as cast yields null both on cancel and when the pick isn't a box, and both cases
        // return before any change.
        IDbBoxObject? dbElement = databaseProxyComponent.SelectDbObject(typeof(IDbBoxObject)) as IDbBoxObject;
        
        if (dbElement == null) return;

        RecordNumber = dbElement.DbDocument;
        SaveDataObject();
    }
}

/// <summary>
/// Common base for the four record types. It holds the document designation and description, builds
/// the tree text and adds the link and remove menu items. LinkToDb is an empty hook that each
/// subclass overrides with its own picker.
/// </summary>
public class DbFireProofRecordKitItem : DbKitItem
{
    /// <summary>
    /// The designation is the value the kit's IsCompatible methods compare against, by exact string
    /// equality.
    /// </summary>
    [PropertyOrder(100)]
    [DatabaseSerializable]
    [Property(Text = WireCommonLocalizationDictionary.ОбозначениеДокумента, Category = PlatformLocalizationDictionary.Имя)]
    public string? RecordNumber
    {
        get => _recordNumber;
        set
        {
            // Raising the text change here refreshes the displayed "description [designation]"
            // whenever a link or the property grid sets the designation.
            _recordNumber = value;
            OnTextChanged();
        }
    }

    [PropertyOrder(101)]
    [DatabaseSerializable]
    [Property(Text = WireCommonLocalizationDictionary.НаимнованияТипыМаркиОписания, Category = PlatformLocalizationDictionary.Имя)]
    public string? RecordDescription { get; set; } = string.Empty;

    /// <summary>
    /// New records start with a localized placeholder designation, so an unlinked record matches
    /// only a query equal to that placeholder.
    /// </summary>
    private string? _recordNumber = WireCommonLocalizationDictionary.ТУ_New.GetLocalizedString<WireCommonLocalizationDictionary>();

    /// <summary>
    /// With description "A" and designation "B" this gives "A [B]"; a fresh record shows "
    /// [placeholder]" because the description defaults to empty.
    /// </summary>
    public override string Text => $"{RecordDescription} [{RecordNumber}]";

    /// <summary>
    /// Order in the menu: the base items, then link, then remove.
    /// </summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly = false)
    {
        List<ContextMenuCommandItem> ret = base.GetMenuItems(isReadOnly);
        AddLinkToDbMenuItem(isReadOnly, ret);
        AddRemoveMenuItem(isReadOnly, ret, PlatformLocalizationDictionary.Удалить);
        return ret;
    }

    /// <summary>
    /// Добавить пункт связи с базой данных в выпадающее меню
    /// </summary>
    /// <param name="isReadOnly">Если true то редактирование компонента невозможно</param>
    /// <param name="menuItems">Ссылка на выпадающий список</param>
    private void AddLinkToDbMenuItem(bool isReadOnly, ICollection<ContextMenuCommandItem> menuItems)
    {
        // In read-only mode no link item is added, so LinkToDb can't be reached from this menu.
        if (isReadOnly) return;
        string text = PlatformLocalizationDictionary.СвязатьСБазойДанных.GetLocalizedString<PlatformLocalizationDictionary>();
        ContextMenuCommandItem item = new ContextMenuCommandItem("_linkToDb", text, null, null)
        {
            ToolTip = text,
            Image = Prisarix.Data.Images.DbLink,
        };
        // LinkToDb is virtual, so the click runs the subclass override for the record's actual
        // type.
        item.ClickDelegate += LinkToDb;
        menuItems.Add(item);
    }


    /// <summary>
    /// Связать компонент с базой данных
    /// </summary>
    /// <param name="args">Аргументы нажатия на пункт меню</param>
    protected virtual void LinkToDb(MenuItemClickEventArgs args)
    {
    }

    /// <summary>
    /// The method does not write anything itself; it asks the owning kit to report a structure
    /// change, and does nothing while the record has no Kit.
    /// </summary>
    protected void SaveDataObject()
    {
        Kit?.OnStructureChanged();
    }
}

/// <summary>
/// Описывает набор в узле управляющий огнестойкими кабельными линиями
/// </summary>
[ItemSerializable]
[DataType(
    Text = WireCommonLocalizationDictionary.ОгнестойкиеКабельныеЛинии,
    Category = WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция,
    Application = new[] { ApplicationTypeEnum.OPS, ApplicationTypeEnum.Electrica })]
public sealed class FireProofCableSystem : DbKit, ICategoryProvider, INotifyPropertyChanged
{
    private string? _dbManufacturer;
    private string? _dbName;

    public FireProofCableSystem()
    {
        // Turns on categorized display, whose category text comes from ICategoryProvider.Category
        // below.
        IsCategorized = true;
    }

    /// <summary>
    /// Описание
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Общие, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
    public string? DbDescription { get; set; } = string.Empty;

    // The empty object is kept in a static property, so every instance shares it and the last call
    // wins.
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; set; }

    // Falls back to an empty string while no name is set.
    public override string ToString() => DbName ?? string.Empty;

    #region DB-FIELDS

    /// <summary>
    /// Наименование
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Обозначение, Main = true, Category = PlatformLocalizationDictionary.Общие)]
    [Property(Text = PlatformLocalizationDictionary.Обозначение, Description = PlatformLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.Общие)]
    public override string? DbName
    {
        get => _dbName;
        set
        {
            // The name is mirrored into Text so the tree label follows the designation.
            _dbName = value;
            Text = value;
        }
    }

    /// <summary>
    /// Артикул
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Артикул, Category = PlatformLocalizationDictionary.Общие)]
    [Property(Text = PlatformLocalizationDictionary.Артикул, Description = PlatformLocalizationDictionary.Артикул, Category = PlatformLocalizationDictionary.Общие)]
    public string? DbCode { get; set; }

    /// <summary>
    /// Номер сертификата
    /// </summary>
    [PropertyOrder(105)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.НомерСертификата, Category = PlatformLocalizationDictionary.Общие)]
    [Property(Text = PlatformLocalizationDictionary.НомерСертификата, Description = PlatformLocalizationDictionary.НомерСертификата, Category = PlatformLocalizationDictionary.Общие)]
    public string? DbCertificateNumber { get; set; }

    /// <summary>
    /// Фирма-производитель
    /// </summary>
    [PropertyOrder(110)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.Общие)]
    [Property(Text = PlatformLocalizationDictionary.Производитель, Description = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.Общие)]
    public string? DbManufacturer
    {
        get => _dbManufacturer;
        // The manufacturer goes through SetCategoryChangedValue because it is also the category
        // text reported below.
        set => SetCategoryChangedValue(ref _dbManufacturer, value);
    }

    #endregion

    public override IEnumerable<Enum> Images => new List<Enum>() { Prisarix.Platform.Images.Folder };

    // Reports the manufacturer as the category, or an empty string when it is null or empty; the
    // setter ignores assigned values.
    string ICategoryProvider.Category
    {
        get
        {
            string ret = string.Empty;
            if (!string.IsNullOrEmpty(DbManufacturer)) ret = DbManufacturer;
            return ret;
        }

        set { }
    }

    // The default here is read-only, so a call without an argument adds none of the four add
    // items.
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly = true)
    {
        List<ContextMenuCommandItem> menuItems = base.GetMenuItems(isReadOnly);

        // Each add item builds one new record type; the handlers below just append it to Children.
        if (isReadOnly == false)
        {
            string text = WireCommonLocalizationDictionary.ДобавитьКабель.GetLocalizedString<WireCommonLocalizationDictionary>();
            ContextMenuCommandItem item = new ContextMenuCommandItem("_addCable", text, null, null)
            {
                ToolTip = text,
                Image = WireCommon.Db.Images.AddCable,
            };
            item.ClickDelegate += AddCableRecord;
            menuItems.Add(item);

            text = WireCommonLocalizationDictionary.ДобавитьКабеленесущийЭлемент.GetLocalizedString<WireCommonLocalizationDictionary>();
            ContextMenuCommandItem item1 = new ContextMenuCommandItem("_addCableTraceElement", text, null, null)
            {
                ToolTip = text,
                Image = WireCommon.Db.Images.AddFpCanalElement,
            };
            item1.ClickDelegate += AddCableTraceElement;
            menuItems.Add(item1);

            text = WireCommonLocalizationDictionary.ДобавитьМонтажнуюКоробку.GetLocalizedString<WireCommonLocalizationDictionary>();
            ContextMenuCommandItem item2 = new ContextMenuCommandItem("_addMountingBox", text, null, null)
            {
                ToolTip = text,
                Image = WireCommon.Db.Images.AddFpBox,
            };
            item2.ClickDelegate += AddMountingBox;
            menuItems.Add(item2);

            text = WireCommonLocalizationDictionary.ДобавитьМатериал.GetLocalizedString<WireCommonLocalizationDictionary>();
            ContextMenuCommandItem item3 = new ContextMenuCommandItem("_addMaterials", text, null, null)
            {
                ToolTip = text,
                Image = WireCommon.Db.Images.AddFpMaterial,
            };
            item3.ClickDelegate += AddMaterialRecord;
            menuItems.Add(item3);
        }

        return menuItems;
    }

    // The new record carries only the placeholder designation until the user links it through its
    // own menu.
    private void AddMaterialRecord(MenuItemClickEventArgs eventArgs)
    {
        DbFireProofMaterialRecordKitItem recordKitItem = new DbFireProofMaterialRecordKitItem();
        Children.Add(recordKitItem);
    }

    private void AddMountingBox(MenuItemClickEventArgs eventArgs)
    {
        DbFireProofMountingBoxRecordKitItem recordKitItem = new DbFireProofMountingBoxRecordKitItem();
        Children.Add(recordKitItem);
    }

    private void AddCableTraceElement(MenuItemClickEventArgs eventArgs)
    {
        DbFireProofCableTraceElementRecordKitItem recordKitItem = new DbFireProofCableTraceElementRecordKitItem();
        Children.Add(recordKitItem);
    }

    private void AddCableRecord(MenuItemClickEventArgs eventArgs)
    {
        DbFireProofCableRecordKitItem recordKitItem = new DbFireProofCableRecordKitItem();
        Children.Add(recordKitItem);
    }

    /// <summary>
    /// Проверяет есть ли данный провод в указанном наборе АРМ. ФИДЭР. ОГНЕСТОЙКИЕ КАБЕЛЬНЫЕ ЛИНИИ
    /// </summary>
    public bool IsCompatible(ElWire cordDb)
    {
        // A null wire throws, while a wire whose mark is null returns false below.
        Guard.ThrowIf.Argument.IsNull(cordDb, nameof(cordDb));

        if (cordDb.WireMark == null!) return false;
        // The match is ordinal and case-sensitive: a mark document "X-1" matches a record "X-1"
        // but not "x-1".
        return Children
            .OfType<DbFireProofCableRecordKitItem>()
            .Any(x => x.RecordNumber == cordDb.WireMark.DbDocument);
    }

    /// <summary>
    /// Проверяет, входит ли кабеленесущий элемент в состав набора?
    /// </summary>
    /// <param name="dbCanal">кабеленесущий элемент</param>
    public bool IsCompatible(DbScsCanal dbCanal)
    {
        // Unlike the wire overload, a null canal returns false instead of throwing.
        if (dbCanal == null) return false;
        return Children
            .OfType<DbFireProofCableTraceElementRecordKitItem>()
            .Any(x => x.RecordNumber == dbCanal.DbDocument);
    }

    /// <summary>
    /// Проверить, входит ли кабеленесущий элемент(НЕ кабелекось) в состав набора?
    /// </summary>
    /// <param name="dbDocument">DbDocument</param>
    public bool IsCompatibleElement(string dbDocument)
    {
        // There is no null guard: a null argument matches any element record whose designation is
        // null.
        return Children
            .OfType<DbFireProofCableTraceElementRecordKitItem>()
            .Any(x => x.RecordNumber == dbDocument);
    }

    /// <summary>
    /// Проверить, входит ли монтажная коробка в состав набора?
    /// </summary>
    /// <param name="dbDocument">DbDocument</param>
    public bool IsCompatibleBox(string dbDocument)
    {
        // Works like IsCompatibleElement but looks only at mounting box records.
        return Children
            .OfType<DbFireProofMountingBoxRecordKitItem>()
            .Any(x => x.RecordNumber == dbDocument);
    }
}
