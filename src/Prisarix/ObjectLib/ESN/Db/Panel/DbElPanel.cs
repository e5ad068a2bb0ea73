/*
 * Describes a distribution-panel catalog record whose designation, electrical, operating and
 * mechanical fields are exposed through data-field attributes. FiderListOld holds the legacy fider
 * children, and DbPanelConverter moves them into kit items. The FiderList override reads those kit
 * items back and flattens one level of nesting for any panel that is not an input panel. Category
 * comes from the series and the property-grid image from DbImageRef. SetEmptyObject fills a static
 * reference shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.ESN.Db.Panel;

/// <summary>
/// The three DbConverter attributes attach DbElPanelBoardShellBanConverter, DbPanelConverter and
/// DbFiderKitItemConverter to this type. DbPanelConverter reads FiderListOld and PanelType from
/// these objects, so both must keep their current meaning.
/// </summary>
[Obsolete]
[DbConverter(typeof(DbElPanelBoardShellBanConverter))]
[DbConverter(typeof(DbPanelConverter))]
[DbConverter(typeof(DbFiderKitItemConverter))]
[DataType(Name = "ElDistPanel", Text = ElsLocalizationDictionary.PanelBoards, Category = ElsLocalizationDictionary.Switchgears, Visible = false)]
[ItemSerializable]
public sealed class DbElPanel : DbObjectKitFiderListProvider, IFiderDbBusOld, IPropertyGridImageProvider, IUrlProvider
{
    /// <summary>
    /// Stores the given object in the static EmptyObjRef, so the most recent call sets the value
    /// seen through every DbElPanel.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Static, so every panel shares one empty-object reference; it is null until SetEmptyObject
    /// has been called.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    #region Обозначение

    /// <summary>
    ///     Наименование
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Name = "Name", Category = ЗначениеКатегории.Обозначение, Main = true)]
    [PropertyOrder(100)]
    public override string DbName
    {
        get { return _dbName; }
        // Setting the name also sets Text, which keeps the displayed text equal to the name.
        set
        {
            // Assigned directly rather than through SetCategoryChangedValue as DbSeries is, since
            // Category does not depend on the name.
            _dbName = value;
            Text = value;
        }
    }

    /// <summary>
    /// Starts as an empty string, so DbName reads as empty rather than null until it is first set.
    /// </summary>
    private string _dbName = string.Empty;

    /// <summary>
    ///     Серия
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series, Name = "Series", Category = ЗначениеКатегории.Обозначение)]
    [PropertyOrder(101)]
    public string DbSeries
    {
        get { return _dbSeries; }
        // Goes through SetCategoryChangedValue because Category returns DbSeries, so a new series
        // also changes the category.
        set
        {
            SetCategoryChangedValue(ref _dbSeries, value, false);
        }
    }

    private string _dbSeries = string.Empty;

    /// <summary>
    ///     Описание модели
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description, Name = "Description", Category = ЗначениеКатегории.Обозначение, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
    [PropertyOrder(102)]
    public string DbDescription { get; set; } = string.Empty;

    /// <summary>
    ///     Спецификационное описание
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription, Name = "SpecDescription", Category = ЗначениеКатегории.Обозначение)]
    [PropertyOrder(103)]
    public string DbSpecDescription { get; set; } = string.Empty;

    /// <summary>
    ///     Спецификационное описание или наименование(если спец. описание пусто)
    /// </summary>
    [SuppressMessage("ReSharper", "HeapView.BoxingAllocation")]
    [SpecField(Text = PlatformLocalizationDictionary.SpecDescriptionOrName)]
    public string DbSpecDescriptionOrDbName
    {
        get
        {
            // Falls back to DbName only when DbSpecDescription is null or empty. A description
            // made only of spaces is not empty, so it is returned as it is.
            if (!string.IsNullOrEmpty(DbSpecDescription))
                return DbSpecDescription;
            return DbName;
        }
    }

    /// <summary>
    ///     Классификационный код
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassifierCode, Category = ЗначениеКатегории.Идентификация)]
    [PropertyOrder(500)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    /// <summary>
    ///     Код продукции в базе данных
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Code, Name = "Code", Category = ЗначениеКатегории.Обозначение)]
    [PropertyOrder(105)]
    public string DbCode { get; set; } = null!;

    /// <summary>
    ///     Производитель
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Name = "Manufacturer", Category = ЗначениеКатегории.Обозначение)]
    [PropertyOrder(106)]
    public string Manufacturer { get; set; } = null!;

    /// <summary>
    ///     Документация
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Document, Name = "DbDocument", Category = ЗначениеКатегории.Обозначение)]
    [PropertyOrder(104)]
    public string DbDocument { get; set; } = string.Empty;

    /// <summary>
    /// Ссылка на сайт производителя
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url", Category = ЗначениеКатегории.Обозначение, Description = PlatformLocalizationDictionary.SiteReferenceA, EditorType = typeof(UrlEditor))]
    [PropertyOrder(107)]
    public string? Url { get; set; }

    /// <summary>
    /// Изображение
    /// </summary>
    [DataOldImageFieldName("DbImage")]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = ЗначениеКатегории.Обозначение, MainImage = true, HasResetMenuItem = true)]
    [PropertyOrder(120)]
    public DbImages? DbImageRef { get; set; }

    #endregion

    #region Электрические

    /// <summary>
    /// Номинальное напряжение сети
    /// </summary>
    [DataFieldPrimitive(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ЭлектрическиеПараметры_ВНешнюю_Voltage,
                        Name = "DbVoltage", Category = ЗначениеКатегории.Электрические)]
    [PropertyOrder(200)]
    public double DbVoltage { get; set; } = 380.0;

    /// <summary>
    /// Номинальный ток
    /// </summary>
    [DataFieldPrimitive(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Iw_АСопротивление0_АСопротивлениеНулевойПоследовательностиВоВремяТрёхсекундногоЗамыканияЗаИсточникомПитания,
                        Name = "DbInom", Category = ЗначениеКатегории.Электрические)]
    [PropertyOrder(201)]
    public double DbInom { get; set; }

    /// <summary>
    /// Действующее значение тока КЗ на входе оборудования "Ток КЗ1"
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.ShortCircuitCurrent_kA, Name = "ShockIkz", Category = ЗначениеКатегории.Электрические)]
    [PropertyOrder(202)]
    public double ShockIkz { get; set; }


    #endregion

    #region Эксплуатационные параметры

    /// <summary>
    /// Ввод кабелей
    /// </summary>
    [DataFieldPrimitive(DefaultValue = ElsEnums.ElCableLeadEnum.LEAD_UP, Text = ElsLocalizationDictionary.CableEntry, Category = ЗначениеКатегории.УсловияЭксплуатации)]
    [PropertyOrder(300)]
    public ElsEnums.ElCableLeadEnum CableLeadIn { get; set; }

    /// <summary>
    /// Степень защиты
    /// </summary>
    [DataFieldParent(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СтепеньЗащитыIp_СоответстветствуетГостИec529_2001, Category = ЗначениеКатегории.УсловияЭксплуатации, HasResetMenuItem = true)]
    [PropertyOrder(301)]
    public SafeDegree DbSafeDegree { get; set; }

    /// <summary>
    /// Климатличекое исполнение
    /// </summary>
    [DataFieldParent(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.КлиматическаяМодификацияИдиапазонТемператур, Category = ЗначениеКатегории.УсловияЭксплуатации, HasResetMenuItem = true)]
    [PropertyOrder(302)]
    public ClimateTable DbClimate { get; set; }

    /// <summary>
    /// Масса
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Name = "Mass", Category = ЗначениеКатегории.УсловияЭксплуатации)]
    [PropertyOrder(303)]
    public string Mass { get; set; } = null!;

    #endregion

    #region Механические

    /// <summary>
    /// Высота
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = ЗначениеКатегории.МеханическиеПараметры)]
    [PropertyOrder(400)]
    public double DbHeight { get; set; }

    /// <summary>
    /// Ширина
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = ЗначениеКатегории.МеханическиеПараметры)]
    [PropertyOrder(401)]
    public double DbWidth { get; set; }

    /// <summary>
    /// Глубина
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth, Category = ЗначениеКатегории.МеханическиеПараметры)]
    [PropertyOrder(402)]
    public double DbDepth { get; set; }

    #endregion

    #region Данные для проекта

    /// <summary>
    /// Тип панели
    /// </summary>
    [DataFieldPrimitive(DefaultValue = ElsEnums.PanelTypeEnum.PANEL_OUT, Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.PanelType, Category = ЗначениеКатегории.Обозначение)]
    [PropertyOrder(106)]
    public ElsEnums.PanelTypeEnum PanelType { get; set; } = ElsEnums.PanelTypeEnum.PANEL_OUT;

    #endregion

    /// <summary>
    /// Коммутационные аппараты и устройства защиты старые
    /// </summary>
    [DataFieldChild(Name = "FiderList", Text = ElsLocalizationDictionary.Fiders, RelationField = "PanelParent", EditorType = typeof(UnionsEditor), IsPrivateRef = true, Category = ЗначениеКатегории.Ассоциации, IsOrdered = true, Visible = false)]
    public List<DbElFider> FiderListOld { get; set; } = null!;

    #region Дополнительные свойства

    public override string? Category
    {
        get
        {
            // Panels are grouped by series: the category is exactly DbSeries, which is empty on a
            // new panel.
            return DbSeries;
        }
    }

    public override IEnumerable<Enum> Images
    {
        get
        {
            // Builds a new one-element list on every read. The icon is ElectricaImages.Panel no
            // matter what data the panel holds.
            return new List<Enum> { ElectricaImages.Panel };
        }
    }

    /// <summary>
    /// For PANEL_IN the base list is returned unchanged. For any other panel type, a new list is
    /// built on every read: each top-level kit item is followed by its own FiderList, one level
    /// deep. For example, base items M1{B, C} and M2{D} give [M1, B, C, M2, D]. DbPanelConverter
    /// likewise nests kit items only for non-input panels. Adding to or removing from the list
    /// returned for a non-input panel leaves base.FiderList unchanged.
    /// </summary>
    public override List<DbElFiderKitItem> FiderList
    {
        get
        {
            if (PanelType == ElsEnums.PanelTypeEnum.PANEL_IN)
                return base.FiderList;
            // Read once into a local so that the loop works over a single snapshot of the
            // top-level items.
            var list = base.FiderList;
            List<DbElFiderKitItem> listR = [];
            foreach (var item in list)
            {
                listR.Add(item);
                // Only the direct children of each top-level item are added here; the loop does
                // not expand their own FiderList.
                listR.AddRange(item.FiderList);
            }
            return listR;
        }
    }

    #endregion

    #region IPropertyGridImageProvider Members

    IImageSource? IPropertyGridImageProvider.PropertyGridImage
    {
        // Explicit interface member, reachable only through IPropertyGridImageProvider; it is null
        // when DbImageRef is not set.
        get { return DbImageRef?.Image; }
    }

    public event EventHandler? PropertyGridImageChanged;

    [SuppressMessage("ReSharper", "HeapView.DelegateAllocation")]
    [SuppressMessage("ReSharper", "HeapView.BoxingAllocation")]
    private void InvokePropertyGridImageChanged()
    {
        PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}
