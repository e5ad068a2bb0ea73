/*
 * Defines the catalog record for an overvoltage suppressor: voltage, discharge-current,
 * pole-count, conductor-section and modular fields are declared for the property grid and ranked
 * by CategoryOrders. ModuleCount is filtered through the IsModular visibility rule. As a fider
 * gadget it supplies short names, preferring NameConsistingOfNcu and falling back to DbName. Its
 * category combines Purpose with DbSeries. SetEmptyObject fills a static reference shared by all
 * instances, and the property-grid image comes from DbImageRef.
 */
using System;
using System.ComponentModel;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.ObjectLib.ESN.Db.PanelBoard;

/// <summary>
/// CategoryOrders pairs each category with its rank, from designation at 1 through the modular
/// fields at 6.
/// </summary>
[DataType(Name = "ElOvervoltageSuppressor",
          Text = ElsLocalizationDictionary.ОграничителиПеренапряжения,
          Category = ElsLocalizationDictionary.КоммутационныеАппараты)]
[CategoryOrders(
    ЗначениеКатегории.Обозначение, 1,
    ЗначениеКатегории.Электрические, 2,
    ЗначениеКатегории.Назначение, 3,
    ЗначениеКатегории.УсловияЭксплуатации, 4,
    ЗначениеКатегории.МеханическиеПараметры, 5,
    ЗначениеКатегории.Модульное, 6)]
public sealed class DbElOvervoltageSuppressor : ElDbCommutationalDeviceBase, IDbFiderGadget, IPropertyGridImageProvider, IDbElOvervoltageSuppressor
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Static, so there is one empty-object reference for the whole type. It is null until
    /// SetEmptyObject runs and is separate from DbElPanel's own EmptyObjRef.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    #region Назначение

    /// <summary>
    /// Назначение
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Назначение, Category = ЗначениеКатегории.Обозначение, Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
    [PropertyOrder(101)]
    public string Purpose
    {
        get
        {
            // Maps a null backing field to an empty string, so readers of Purpose, Category among
            // them, never get null from this getter.
            if (_purpose == null)
                return string.Empty;
            return _purpose;
        }
        set
        {
            // Routed through SetCategoryChangedValue because Category is derived from Purpose.
            SetCategoryChangedValue(ref _purpose, value);
        }
    }

    private string _purpose = string.Empty;

    /// <summary>
    /// Наименование в составе НКУ 
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаименованиеВСоставеНКУ, Category = ЗначениеКатегории.Обозначение)]
    [PropertyOrder(102)]
    public string NameConsistingOfNcu
    {
        get { return _nameConsistingOfNcu; }
        set
        {
            _nameConsistingOfNcu = value;
            // Sends a change notification for Text rather than for NameConsistingOfNcu, so
            // listeners of Text are told to re-read it when this name changes.
            InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
        }
    }

    /// <summary>
    /// Each new instance starts with the localized string for
    /// PlatformLocalizationDictionary.AutomaticSwitch, looked up once when the object is
    /// constructed.
    /// </summary>
    private string _nameConsistingOfNcu = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.AutomaticSwitch);

    /// <summary>
    /// Если пустой, то отображает поле DbName
    /// </summary>
    [SpecField(Text = "NameNcu/(DbName if NameNcu empty)",
               Category = ЗначениеКатегории.Обозначение)]
    public string NameNcu_OR_DbName
    {
        get
        {
            // Uses the same rule as GetShortName: a null or empty NameConsistingOfNcu falls back
            // to DbName. So if a user clears the field, the model name appears in its place.
            if (!string.IsNullOrEmpty(NameConsistingOfNcu))
                return NameConsistingOfNcu;
            return DbName;
        }
    }

    #endregion

    #region Электрические параметры

    /// <summary>
    /// Номинальное напряжение сети
    /// </summary>
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ЭлектрическиеПараметры_ВНешнюю_Voltage,
                        Name = "Voltage", Category = ЗначениеКатегории.Электрические)]
    [PropertyOrder(201)]
    public double DbVoltage { get; set; } = 380.0;

    /// <summary>
    /// Номинальный разрядный ток
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальныйРазрядныйТокIn_КА, Name = "DischargeCurrent", Category = ЗначениеКатегории.Электрические)]
    [PropertyOrder(203)]
    public double DischargeCurrent { get; set; }

    /// <summary>
    /// Максимальный разрядный ток
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальныйРазрядныйТокImax_КА, Name = "MaxDischargeCurrent", Category = ЗначениеКатегории.Электрические)]
    [PropertyOrder(204)]
    public double MaxDischargeCurrent { get; set; }

    /// <summary>
    /// Максимальное рабочее напряжение
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальноеРабочееНапряжениеUc_В, Name = "MaxVoltage", Category = ЗначениеКатегории.Электрические)]
    [PropertyOrder(202)]
    public double DbMaxVoltage { get; set; } = 380.0;

    /// <summary>
    /// Количество полюсов
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.PoleCount, Name = "PoleCount", Category = ЗначениеКатегории.Электрические, DefaultValue = ElsEnums.ElPoleCountEnum.PC_3P)]
    [EvosProperty(typeof(EvosElPoleCountEnumPropertySetter), false)]
    [PropertyOrder(205)]
    public ElsEnums.ElPoleCountEnum PoleCount { get; set; }

    #endregion

    #region ЭксплуатационныеПараметры

    /// <summary>
    /// Максимальное сечение подключаемого проводника
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальноеСечениеПодключаемогоПроводника_Мм2,
                        Name = "MaxCordS", Category = ЗначениеКатегории.УсловияЭксплуатации)]
    [PropertyOrder(404)]
    public double DbMaxCordS { get; set; }

    #endregion

    #region Модульное исполнение

    /// <summary>
    /// Модульное исполнение
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Модульный, Category = ЗначениеКатегории.Модульное)]
    [PropertyOrder(501)]
    public bool IsModular { get; set; }

    /// <summary>
    /// Количетво модулей
    /// </summary>
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.RezervLine2_TabEkran_Zam_Модуль, Category = ЗначениеКатегории.Модульное)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsModular))]
    [PropertyOrder(502)]
    public int ModuleCount { get; set; }

    #endregion

    #region Доп.методы

    public override string Category
    {
        get
        {
            // Combines Purpose and DbSeries through StringUtils.CombineCategory. Purpose is never
            // null here because its getter maps null to an empty string.
            return StringUtils.CombineCategory(Purpose, DbSeries);
        }
    }

    #endregion

    #region IDbFiderGadget

    /// <summary>
    ///  Наименование в составе НКУ
    /// </summary>
    public string GetShortName()
    {
        // Prefers NameConsistingOfNcu and falls back to DbName when it is null or empty. A new
        // object therefore returns the localized default held in the backing field, not DbName.
        if (!string.IsNullOrEmpty(NameConsistingOfNcu))
            return NameConsistingOfNcu;
        return DbName;
    }
    public string GetDefaultShortName()
    {
        // A fixed localized abbreviation that, unlike GetShortName, does not depend on any of the
        // object's fields.
        return LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Огр_Перен_);
    }

    public string FiderGadgetName
    {
        // Looked up through LocalizationManagerExtension on every read rather than stored.
        get { return LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.ОграничительПеренапряжения); }
    }

    #endregion

    #region IPropertyGridImageProvider

    IImageSource? IPropertyGridImageProvider.PropertyGridImage
    {
        get
        {
            // Null when DbImageRef is not set; reachable only through the interface.
            return DbImageRef?.Image;
        }
    }

    public event EventHandler? PropertyGridImageChanged;

    /// <summary>
    /// Public raiser that passes the caller's EventArgs unchanged to PropertyGridImageChanged
    /// subscribers. The null-conditional call makes it do nothing when there are no subscribers.
    /// </summary>
    public void OnPropertyGridImageChanged(EventArgs e)
    {
        PropertyGridImageChanged?.Invoke(this, e);
    }

    #endregion
}
