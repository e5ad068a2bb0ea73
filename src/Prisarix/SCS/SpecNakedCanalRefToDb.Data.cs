using JetBrains.Annotations;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Extensions;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.Guard;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;

namespace Prisarix.SCS;

/// <summary>
/// Представляет элемент спецификации на опуски в наклад, полученный из канальной трассы.
/// </summary>
public sealed class SpecNakedCanalRefToDb : RefToDbObject, ICanalRefToDb
{
    /// <summary>
    /// Создает объект, представляющий пустую ссылку на объект в бд.
    /// </summary>
    /// <returns>Пустой объект.</returns>
    protected override IDbObject EmptyDbRef()
    {
        // Both the naked and the ordinary tube item fall back to the same empty tube canal
        // reference, so an unset item looks alike in either case.
        return DbScsTubeCanal.EmptyObjRef;
    }

    /// <summary>
    /// Возвращает ссылку на объект в базе данных.
    /// </summary>
    [CanBeNull]
    [SpecField(Text = PlatformLocalizationDictionary.DbObject)]
    public new DbScsTubeCanal Db => DbRef as DbScsTubeCanal;

    #region Реализация IDbSpecificationObject

    /// <inheritdoc />
    public bool IsSpec
    {
        // Always reported as a specification item; the setter ignores any value so callers cannot
        // switch it off.
        get { return true; }
        set { }
    }

    #endregion

    #region Реализация IDbIdProvider

    /// <inheritdoc />
    public int DbId { get; set; }

    /// <inheritdoc />
    protected override int GetDbId()
    {
        // The database id comes only from the settable DbId property, which the BoM builder fills
        // from the mount system's tube canal.
        return DbId;
    }

    #endregion

    #region Реализация IChildReportObjectsProvider

    /// <inheritdoc />
    [NotNull]
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        // A naked canal item has no child report objects; a new empty list is returned on every
        // call, never null.
        return new List<IDbSpecificationObject>();
    }

    #endregion

    #region Реализация ICanalRefToDb

    /// <inheritdoc />
    [SpecField(Text = PlatformLocalizationDictionary.UpSize)]
    public double UpHeightInMm { get; set; }

    /// <inheritdoc />
    [SpecField(Text = PlatformLocalizationDictionary.DownSize)]
    public double DownHeightInMm { get; set; }

    /// <summary>
    /// Коэффициент запаса, учитываемый при подсчёте количества.
    /// </summary>
    [SpecField(Text = CaeProjectLocalizationDictionary.BomCountSafeCoef)]
    public double SafeCoef
    {
        // The coefficient lives in a static field, so reading or setting it through any instance
        // affects every naked canal item.
        get { return _safeCoef; }
        set { _safeCoef = value; }
    }

    /// <inheritdoc />
    [SpecField(Text = PlatformLocalizationDictionary.CountAdd)]
    public double SpecCount { get; set; } = 1d;

    /// <inheritdoc />
    public string SpecificationId { get; set; } = string.Empty;

    #endregion

    /// <summary>
    /// Создает экземпляр элемента спецификации на опуски в наклад, полученный из канальной трассы.
    /// </summary>
    public SpecNakedCanalRefToDb()
    {
    }

    #region Private

    /// <summary>Коэффициент запаса.</summary>
    private static double _safeCoef = 1d;

    #endregion
}
