/*
 * Two types for an opening element: DbOpeningElement is the database record, and
 * DbOpeningElementRef is the reference to such a record that a specification lists. The reference
 * finds its record by casting DbRef and takes its empty object from the record type's static
 * EmptyObjRef. It also keeps its own DbId, which starts at -1 and is written through
 * IDbIdProvider, as DatabaseProxyComponent.SetObjectDbIdByUser does after the user picks a record.
 * On the record side, Length is an alias of Depth, and Category joins two text fields into a path.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.Reflection;

namespace Prisarix.CAE.Db.DbDevice.Opening;

/// <summary>
/// Элемент проема
/// </summary>
[DbMapType(typeof(DbOpeningElement))]
[SpecTable(
    Text = CaeModelLocalizationDictionary.OpeningElementC,
    Category = PlatformLocalizationDictionary.OtherObjectsFolderS)]
public sealed class DbOpeningElementRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
{
    /// <summary>
    /// Ссылка на CAD-устройство, которое указывается в спецификации
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.InstanceDbC)]
    public DbOpeningElement? Db
    {
        // The as cast gives null when DbRef is null or holds a record of another type.
        get => DbRef as DbOpeningElement;
    }

    /// <inheritdoc />
    protected override IDbObject EmptyDbRef()
    {
        // This reads the static value shared by all DbOpeningElement objects, which is null until
        // SetEmptyObject has run on one of them.
        return DbOpeningElement.EmptyObjRef;
    }

    /// <inheritdoc />
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        // The list is always empty, so the element adds no child rows below itself in the
        // specification.
        return new List<IDbSpecificationObject>();
    }

    /// <summary>
    /// Устанавливает в спецификации
    /// </summary>
    public bool IsSpec { get => true; set { } }

    /// <summary>
    /// Количество в спецификации
    /// </summary>
    [SpecField(Text = CaeModelLocalizationDictionary.SpecificationCountC)]
    public double SpecCount { get; set; } = 1;

    /// <inheritdoc />
    protected override int GetDbId()
    {
        // The base class gets its id from the DbId property, so -1 comes back until a record id is
        // assigned.
        return DbId;
    }

    /// <inheritdoc />
    public int DbId { get; set; } = -1;
}

/// <summary>
/// Элемент проема
/// </summary>
[DataType(Name = "DbFirestopOpening",
    Text = CaeModelLocalizationDictionary.OpeningElementC,
    Category = CaeModelLocalizationDictionary.OpeningsFolderS)]
public sealed class DbOpeningElement : DbAcadDevice, IDbGraphicProvider, IObjectWithDimensions, IDbOpeningElement
{
    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <inheritdoc />
    public static IDbObject? EmptyObjRef { get; private set; }
    #region Наименование категории в базе данных
    /// <summary>
    /// Наименование категории в базе данных
    /// </summary>
    public override string Category
    {
        // Null counts as empty, and the result is never null: DbCategory "A" with Sort "B" gives
        // "A\B", Sort alone gives "B", DbCategory alone gives "A", and neither gives an empty
        // string.
        get
        {
            if (string.IsNullOrEmpty(DbCategory))
            {
                return string.IsNullOrEmpty(Sort) ? string.Empty : Sort;
            }

            if (string.IsNullOrEmpty(Sort))
            {
                return DbCategory;
            }

            return DbCategory + "\\" + Sort;
        }
    }
    #endregion
    #region Глубина
    /// <summary>
    /// Глубина
    /// </summary>
    public override double Depth { get; set; }

    #endregion
    #region  Длина
    /// <summary>
    /// Длина
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Name = "Length", Text = PlatformLocalizationDictionary.LengthC,
        Category = PlatformLocalizationDictionary.DimensionsS)]

    [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]

    public double Length
    {
        // Length stores nothing itself; reads and writes go to the Depth override, so editing
        // Length in the grid changes Depth.
        get => Depth;
        set => Depth = value;
    }
    #endregion

    #region Ширина
    /// <summary>
    /// Ширина
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Name = "Width", Text = PlatformLocalizationDictionary.WidthC,
        Category = PlatformLocalizationDictionary.DimensionsS)]

    [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]

    public override double Width { get; set; }
    #endregion

    #region Высота
    /// <summary>
    /// Высота
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Name = "Height", Text = PlatformLocalizationDictionary.HeightC,
        Category = PlatformLocalizationDictionary.DimensionsS)]

    [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]

    public override double Height { get; set; }
    #endregion
}
