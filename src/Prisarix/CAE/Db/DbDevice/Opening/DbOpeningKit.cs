/*
 * A database record for a set of openings. As a DbSpace it holds space elements, and it declares
 * IDbOpeningElement as their type; DbOpening, DbOpeningElement and this kit all implement that
 * interface. It also stores a description, a fire resistance note and a list of DWG files for the
 * specification, and like the other opening types it keeps its empty object in a static property.
 * The separate filter class registers a tree display filter for DbOpeningKit.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Graphic.Interfaces;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Db.DbDevice.Opening;

/// <summary>
/// Набор отверстий
/// </summary>
[ItemSerializable]
[DataType(Name = "DbOpeningKit",
    Text = CaeModelLocalizationDictionary.OpeningSetC,
    Category = CaeModelLocalizationDictionary.OpeningsFolderS)]
[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<>), null)]
public sealed class DbOpeningKit : DbSpace, IDbOpeningElement, IDbGraphicProvider, IObjectWithDimensions, IDbDwgSchemaListObject
{
    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // The value is static, so the last call applies to every DbOpeningKit, and it stays null
        // until the first call.
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Закодированное значение
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.FullNameC,
        Category = PlatformLocalizationDictionary.BasicInformationS)]
    public string DbDescription { get; set; }
    
    /// <summary>
    /// Предел огнестойкости
    /// </summary>
    [NoteField(Text = PlatformLocalizationDictionary.FireResistanceLimitC)]
    [PropertyOrder(102)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.FireResistanceLimitC,
        Category = PlatformLocalizationDictionary.NoteS)]
    public string FireResistanceLimit { get; set; }

    /// <inheritdoc />
    protected override Type SpaceElementType { get; } = typeof(IDbOpeningElement);
    
    #region Внутренний объект

    /// <summary>
    /// Внутренний объект
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    #endregion

    #region Коллекция DWG-файлов, отображаемых в элементе спецификации
    /// <summary>
    /// The list starts empty instead of null on a new object. The attributes hand its display
    /// conversion to DbDwgFilesProvider and its spreadsheet import to DwgFilesImportStrategy.
    /// </summary>
    [PropertyOrder(180)]
    [DataFieldList(Text = CaeModelLocalizationDictionary.DwgFilesForSpecificationC,
        TypeConverter = typeof(DbDwgFilesProvider),
        Category = CaeModelLocalizationDictionary.DwgS)]
    [CustomExcelImportStrategy(typeof(DwgFilesImportStrategy))]
    public List<DbDwgFiles> DbDwgSchemaList { get; set; } = new();
    #endregion

}

/// <summary>
/// Класс для фильтра <see cref="DbOpeningKit" /> для кнопки показа дерева
/// </summary>
[ShowControlFilter]
public sealed class DbOpeningKitShowTreeControlFilter : ShowTreeControlFilter
{
    /// <inheritdoc />
    public DbOpeningKitShowTreeControlFilter() : base(typeof(DbOpeningKit))
    {
    }
}
