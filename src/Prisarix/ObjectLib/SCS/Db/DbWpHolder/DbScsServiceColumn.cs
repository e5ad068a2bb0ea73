/*
 * Service column device type stored under the name ScsServiceColumn, taking every field from
 * DbScsDevice and adding only its own static empty object.
 */
using Prisarix.Data;

using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.ObjectLib.SCS.Db.DbWpHolder;

/// <summary>
/// База данных "Сервисная колонна"
/// </summary>
[DataTypeOldName("Сервисная колонна (СКС)")]
[DataType(Name = "ScsServiceColumn", Text = ObjectLibScsLocalizationDictionary.СервисныеКолонны, Category = ObjectLibScsLocalizationDictionary.Устройства_Приборы, Icon = Images.connector)]
public sealed class DbScsServiceColumn : DbScsDevice.DbScsDevice
{
    #region Methods

    /// <summary>
    /// Stores the given object in the static EmptyObjRef; each call replaces the one value shared
    /// by all service columns.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    #endregion Methods

    #region Properties

    public static IDbObject EmptyObjRef { get; private set; }

    #endregion Properties
}
