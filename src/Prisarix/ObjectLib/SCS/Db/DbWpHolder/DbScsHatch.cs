/*
 * Hatch device type stored under the name ScsHatch, taking every field from DbScsDevice and adding
 * only its own static empty object.
 */
using Prisarix.Data;

using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.ObjectLib.SCS.Db.DbWpHolder;

/// <summary>
/// База данных "Лючек"
/// </summary>
[DataTypeOldName("Лючок")]
[DataType(Name = "ScsHatch", Text = ObjectLibScsLocalizationDictionary.Лючки, Category = ObjectLibScsLocalizationDictionary.Устройства_Приборы, Icon = Images.connector)]
public sealed class DbScsHatch : DbScsDevice.DbScsDevice
{
    #region Methods

    /// <summary>
    /// Stores the given object in the static EmptyObjRef, so one value is shared by all hatches and
    /// each call replaces it.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    #endregion Methods

    #region Properties

    public static IDbObject EmptyObjRef { get; private set; }
}
#endregion Properties
