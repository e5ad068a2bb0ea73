/*
 * Describes one lamp record in the electrical reference library. Its attributes map each property
 * to a stored data field, a specification column or a property-grid entry. Category is never
 * stored: it is rebuilt on every read from LampsType and DbSeries, and the setters of those two
 * properties pass through CategoryUtils.SetCategoryChangedValue with this instance. The lamp is
 * always a specification object with no child report rows, and it supplies its property-grid image
 * from DbImageRef.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.DbConverters;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

[DbConverter(typeof(DbElLampSizeConverter))]
[DataType(Name = "ElLamp", Text = ElsLocalizationDictionary.Лампы, Category = ElsLocalizationDictionary.Электроприемники_Светильники)]
[DataTypeOldName("Лампа (Электрика)")]
[SpecTable(Text = ElsLocalizationDictionary.Лампы, Category = ElsLocalizationDictionary.СветотехническоеОборудование)]
public sealed class ElLamp : CategoryUtilsProviderBase, IDbSpecificationObject, IDbIdProvider, ICategoryProvider, INotifyPropertyChanged, IPropertyGridImageProvider, IUrlProvider, IElLamp, ISocleProvider {
    /// <summary>
    /// Always true; the setter discards any assigned value, so a lamp cannot be turned off as a
    /// specification object.
    /// </summary>
    public bool IsSpec {
        get { return true; }
        set { }
    }

    /// <summary>
    /// Returns a new empty list on each call, so a lamp adds no child rows to a report whatever
    /// filters are passed.
    /// </summary>
    List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) {
        return [];
    }

    /// <summary>
    /// Forwards to the overridden Category below, whose setter ignores the value, so assigning
    /// through this interface leaves the category unchanged.
    /// </summary>
    string ICategoryProvider.Category {
        get => Category;
        set => Category = value;
    }

    #region Category

    /// <summary>
    /// Used by every setter whose value feeds Category (DbSeries and LampsType), passing this
    /// instance to CategoryUtils along with the field reference and new value.
    /// </summary>
    private void SetCategoryChangedValue<T>(ref T valRef, T newValue) {
        CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this);
    }

    /// <summary>
    /// Derived on every read: LampsType "A" with DbSeries "S" gives "A\S", and a null or empty
    /// series gives just "A". The setter ignores its value, so the category can only change through
    /// LampsType or DbSeries.
    /// </summary>
    public override string Category {
        get { return string.IsNullOrEmpty(DbSeries) ? LampsType : LampsType + "\\" + DbSeries; }
        set { }
    }

    #endregion

    /// <summary>
    /// Returns DbName, which has no initializer and so is null until a name is assigned.
    /// </summary>
    public override string ToString() {
        return DbName;
    }


    public int DbId { get; set; }


    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefLibName, Name = "Name", Category = PlatformLocalizationDictionary.RefProperty, Main = true)]
    public string DbName { get; set; }


    /// <summary>
    /// Starts empty, so a new lamp's Category is just LampsType, with no trailing separator.
    /// </summary>
    private string _dbSeries = string.Empty;

    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefLibSeries, Name = "Series", Category = PlatformLocalizationDictionary.RefProperty)]
    public string DbSeries {
        get => _dbSeries;
        set => SetCategoryChangedValue(ref _dbSeries, value);
    }


    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefDescription, Name = "Description",
        Category = PlatformLocalizationDictionary.RefProperty, MaxLength = 4096, EditorType = typeof(MultilineEditor))]
    public string DbDescription { get; set; } = string.Empty;

    /// <summary>
    /// Falls back to the name: a null or empty DbSpecDescription yields DbName, while "Lamp 60W" as
    /// spec description wins over any name.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.SpecDescriptionOrName)]
    public string DbSpecDescriptionOrDbName {
        get {
            if (!string.IsNullOrEmpty(DbSpecDescription)) {
                return DbSpecDescription;
            }
            return DbName;
        }
    }

    [PropertyOrder(103)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefSpecDescription, Name = "SpecDescription", Category = PlatformLocalizationDictionary.RefProperty)]
    public string DbSpecDescription { get; set; } = string.Empty;

    [PropertyOrder(105)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefCode, Name = "Code", Category = PlatformLocalizationDictionary.RefProperty)]
    public string DbCode { get; set; }

    [PropertyOrder(107)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.PlatformСode, Category = PlatformLocalizationDictionary.RefProperty,
        Application = [ApplicationTypeEnum.Electrica], CadPlatform = CadPlatform.EvviVel)]
    public string EtmCode { get; set; }

    [PropertyOrder(108)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefManufacturer, Category = PlatformLocalizationDictionary.RefProperty)]
    public string Manufacturer { get; set; }

    [PropertyOrder(109)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefURL, Name = "Url", Category = PlatformLocalizationDictionary.RefProperty,
        Description = PlatformLocalizationDictionary.RefURLInfo, EditorType = typeof(UrlEditor))]
    public string Url { get; set; }


    [PropertyOrder(120)]
    [DataOldImageFieldName("DbImage")]
    [DataFieldParent(Text = PlatformLocalizationDictionary.RefImage, Category = PlatformLocalizationDictionary.RefProperty, MainImage = true, HasResetMenuItem = true)]
    public DbImages DbImageRef { get; set; }


    /// <summary>
    /// Initial value is a localized string resolved when the object is constructed, not the
    /// DefaultValue text given in the attribute below.
    /// </summary>
    private string _sourceOfLight = WireCommonLocalizationDictionary.Лампы.GetLocalizedString();

    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипЛампы, Category = PlatformLocalizationDictionary.RefComponent,
        AllowFilter = true, DefaultValue = "ЛН", Description = WireCommonLocalizationDictionary.ТипИсточникаСвета, TypeConverter = typeof(EnvironmentLightingTypeValueListConverter))]
    [DataOldEnumFieldName("LampType", typeof(EnvironmentLightingTypeEnumConverter))]
    public string LampsType {
        get => _sourceOfLight;
        set => SetCategoryChangedValue(ref _sourceOfLight, value);
    }

    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Напряжение, Name = "Voltage", Category = PlatformLocalizationDictionary.RefComponent)]
    public double Voltage { get; set; }

    [PropertyOrder(202)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Мощность, Category = PlatformLocalizationDictionary.RefComponent)]
    public double Power { get; set; }

    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.СветовойПоток_Лм, Name = "LightFlux", Category = PlatformLocalizationDictionary.RefComponent)]
    public double LightFlux { get; set; }

    /// <summary>
    /// Compared for equality with a lighting fixture's socle by DbElLightingLampCompatibleFilter;
    /// defaults to SOCLE_NO both here and in the field attribute.
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипЦоколя, Category = PlatformLocalizationDictionary.RefComponent, DefaultValue = ElLampSocleEnum.SOCLE_NO)]
    public ElLampSocleEnum Socle { get; set; } = ElLampSocleEnum.SOCLE_NO;

    [PropertyOrder(300)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefMass, Category = PlatformLocalizationDictionary.RefTechInfo)]
    public string Mass { get; set; }

    /// <summary>
    /// Quantity reported in the specification, starting at 1 per lamp.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.RefSpecCount)]
    public double SpecCount { get; set; } = 1;


    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefClassificatorCode, Category = PlatformLocalizationDictionary.RefClassificator)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    /// <summary>
    /// Order value 104 puts it numerically between SpecDescription (103) and Code (105), even
    /// though it is declared last.
    /// </summary>
    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.RefDocument, Name = "DbDocument", Category = PlatformLocalizationDictionary.RefProperty)]
    public string DbDocument { get; set; } = string.Empty;


    #region IPropertyGridImageProvider Members

    /// <summary>
    /// Null whenever no image record is attached.
    /// </summary>
    IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;
    public event EventHandler PropertyGridImageChanged;

    private void InvokePropertyGridImageChanged() {
        PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}
