/*
 * Represents a cable placed in the drawing and backed by an ElWire database record, and supplies
 * the values the specification report reads. DbId holds the chosen record's id, GetDbId passes it
 * to the base class, and Db returns the base DbRef cast to ElWire; ToString and the diameter read
 * through Db without a null check. The reserve percentage and the measure unit are static, so a
 * value set through any cord applies to all of them at once. SpecCountByUserSelect combines
 * SpecCount, MeasureUnit and the record's per-box count to give the quantity to order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

/// <summary>
/// объект кабеля
/// </summary>
[Serializable]
[SpecTable(Text = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameCordSpecificationDefaultName, Category = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameScs)]
[UgoType(2003, Text = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameUgoTypeCord, Version = Version)]
public sealed class ScsCord : AcadData, ICord, IDbSpecificationObject, IDbIdProvider, ISpecEquipCountProvider
{
    //Версия - номер будет сохраняться в файл чертежа
    public new const int Version = 8;
    /// <summary>
    /// Starts at -1 until a record id is assigned through DbId.
    /// </summary>
    private int _dbId = -1;
    /// <summary>
    /// New cords are included in the specification until IsSpec is cleared.
    /// </summary>
    private bool _isSpec = true;
    /// <summary>
    /// Starts at one unit; the specification reads it through SpecCount and SpecCountByUserSelect.
    /// </summary>
    private double _specCount = 1d;

    /// <summary>
    /// Percentage of reserve cable shared by every cord; SafeCoef converts it to a factor.
    /// </summary>
    private static double _safeCoefStatic;
    /// <summary>
    /// Shared by every cord; SpecCountByUserSelect branches on this value.
    /// </summary>
    private static CableMeasureUnit _measureUnit;
    
    public ScsCord(IAcadNet net)
        : base(net)
    {
    }

    /// <summary>
    /// Записиь в БД
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionaryExtension.PlatformLocalizationNameReference)]
    public ElWire Db
    {
        get
        {
            // Gives null when DbRef is not an ElWire; ToString, the diameter accessors and the
            // per-box lookup dereference the result directly.
            return DbRef as ElWire;
        }
    }

    protected override IDbObject EmptyDbRef()
    {
        // The runtime type of this empty reference is what DbIdType reports to the id selector.
        return ElWire.EmptyObjRef;
    }

    protected override string ContentNameDefault => WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameUgoTypeCord.GetLocalizedString();

    #region DbId

    /// <summary>
    /// DbId записи в БД
    /// </summary>
    [UgoProperty]
    [Property(Text = PlatformLocalizationDictionaryExtension.PlatformLocalizationNameReference, Category = PlatformLocalizationDictionaryExtension.PlatformLocalizationNameGraphicProperties, HasResetMenuItem = true, EditorType = typeof(Prisarix.Data.UI.DbIdEditor<Prisarix.Data.UI.DbIdEditorButtonHandler>))]
    [PropPageButton(Text = PlatformLocalizationDictionaryExtension.PlatformLocalizationNameReference, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(Prisarix.Data.UI.DbIdEditorButtonHandler))]
    [TypeConverter(typeof(Prisarix.Data.UI.DbIdConverterWithSelector<ScsCordDbIdSelector>))]
    public int DbId
    {
        get
        {
            return _dbId;
        }
        set
        {
            _dbId = value;
        }
    }

    protected override int GetDbId()
    {
        return DbId;
    }

    public Type DbIdType
    {
        get
        {
            // Taken from the empty reference, so a type is available even before any record is
            // chosen.
            return EmptyDbRef().GetType();
        }
    }
    #endregion    

    /// <summary>
    /// формировать ли спецификацию для кабеля
    /// </summary>
    [UgoProperty]
    [Property(Text = PlatformLocalizationDictionaryExtension.PlatformLocalizationNameIsSpec, Category = PlatformLocalizationDictionaryExtension.PlatformLocalizationNameGraphicProperties)]
    public bool IsSpec
    {
        get
        {
            return _isSpec;
        }
        set
        {
            _isSpec = value;
        }
    }

    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        // A cord has no nested report objects, so each call returns a new empty list.
        return new List<IDbSpecificationObject>();
    }

    /// <summary>
    /// кол-во применяемого кабеля
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionaryExtension.PlatformLocalizationNameReportStructureGroupByCount)]
    public double SpecCount
    {
        get
        {
            return _specCount;
        }
        set
        {
            _specCount = value;
        }
    }

    /// <summary>
    /// One fixed localized unit name, the same whatever MeasureUnit is set to.
    /// </summary>
    string ISpecEquipCountProvider.CountType => WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameMUnitM.GetLocalizedString();

    public override string ToString()
    {
        return Db.DbName;
    }

    #region ICord members

    double ICord.Diameter
    {
        get
        {
            // Reads and writes the database record returned by Db, not a field of this cord.
            return Db.Diameter;
        }
        set
        {
            Db.Diameter = value;
        }
    }

    /// <summary>
    /// запас кабеля
    /// </summary>
    public static double SafeCoefStatic
    {
        get
        {
            return _safeCoefStatic;
        }
        set
        {
            _safeCoefStatic = value;
        }
    }

    /// <summary>
    /// коэффициент запаса
    /// </summary>
    [SpecField(Text = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSafeCoefficient)]
    public double SafeCoef
    {
        get
        {
            // Example: SafeCoefStatic 15 gives 1.15, and 0 gives 1.0, meaning no reserve.
            return 1.0 + SafeCoefStatic / 100;
        }
        set
        {
            // The setter turns the factor back into the shared percentage, e.g. 1.1 gives 10;
            // the new value also applies to every cord.
            SafeCoefStatic = (value - 1.0) * 100;
        }
    }

    /// <summary>
    /// единица измерения кабеля
    /// </summary>
    public static CableMeasureUnit MeasureUnit
    {
        get
        {
            return _measureUnit;
        }
        set
        {
            _measureUnit = value;
        }
    }
    #endregion

    /// <summary>
    /// Количество кабеля с запасом по юзерскому выбору, т.е. в итоге он может оказаться больше того, что указан в свойстве SpecCount
    /// </summary>
    [SpecField(Text = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSpecCountByUserSelect)]
    public double SpecCountByUserSelect
    {
        get
        {
            // METRE returns the plain count, COIL rounds up to whole boxes, and any other value
            // throws.
            switch (MeasureUnit)
            {
                case CableMeasureUnit.METRE:
                    return SpecCount;
                case CableMeasureUnit.COIL:
                    // A zero or negative per-box count cannot be used as a divisor, so the plain
                    // count is returned.
                    if (Db.CountPerBox <= 0)
                    {
                        return SpecCount;
                    }

                    // Example: SpecCount 120 with CountPerBox 100 gives ceil(1.2) × 100 = 200,
                    // while 100 stays 100.
                    return Math.Ceiling(SpecCount / Db.CountPerBox) * Db.CountPerBox;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// единица измерения количества кабеля
    /// </summary>
    [SpecField(Text = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSpecCountMeasureUnit)]
    public string SpecCountMeasure
    {
        get
        {
            // The same localized unit string is returned for both METRE and COIL.
            return DataBaseLocalizationDictionary.М.GetLocalizedString();
        }
    }
}
