/*
 * Hatch accessory type stored as ScsHatchUtilityUnit. It adds an alternative name that extends its
 * category, and redeclares Mass with its own grid order. A static EmptyObjRef is shared by all
 * instances.
 */
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SCS.Db.DbWpHolder;

/// <summary>
/// База данных "Аксессуар лючка"
/// </summary>
[DataType(Name = "ScsHatchUtilityUnit", Text = ObjectLibScsLocalizationDictionary.АксессуарыЛючков, Category = ObjectLibScsLocalizationDictionary.Устройства_Приборы)]
public sealed class DbScsHatchUtilityUnit : DbAcadDbData
{
    #region Methods

    /// <summary>
    /// Each call overwrites the one static value shared by all instances.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    #endregion Methods

    #region Properties

    public static IDbObject EmptyObjRef { get; private set; }

    private string _dbOtherName = string.Empty;

    /// <summary>
    /// The setter uses SetCategoryChangedValue because Category is built from this name.
    /// </summary>
    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДругоеНаименование, Category = PlatformLocalizationDictionary.Main)]
    public string DbOtherName { get => _dbOtherName; set => SetCategoryChangedValue(ref _dbOtherName, value); }

    /// <summary>
    /// Appends one sub-level to the base category. Example: with base category "Devices" and an
    /// empty DbOtherName, the result is "Devices\" followed by the localized default set name; with
    /// DbOtherName "Cover" it is "Devices\Cover".
    /// </summary>
    public override string Category 
    {
        get
        {
            var content = base.Category + @"\";
            content += string.IsNullOrEmpty(DbOtherName) ? ObjectLibScsLocalizationDictionary.КомплектацияЛючков.GetLocalizedString() : DbOtherName;
            return content;
        }
    }

    /// <summary>
    /// Redeclared so that Mass gets order 204 in the Main category; it starts empty.
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.Main)]
    public override string Mass { get; set; } = string.Empty;
    #endregion Properties
}
