/*
 * Describes one room prototype, a named set of environment categories, lighting norms and surface
 * reflection values, kept as a child of a RoomRecordMaster. ColumnInfo attributes bind properties
 * to table columns. Property and PropertyOrder attributes give each property its label, group and
 * position. The converter at the end turns a light-look category given as an enum member name into
 * that member's string value.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors.Environment;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Enums;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EnvLightLookCategoryEnum = Prisarix.ObjectLib.WireCommon.BuildingModel.Environment.EnvLightLookCategoryEnum;

namespace Prisarix.ObjectLib.ESN.RoomPrototype;

/// <summary>
/// New instances start with the initializer defaults below, for example a temperature of 20, a
/// lighting level of 100 and a safety factor of 1.3.
/// </summary>
public sealed class ElRoomPrototypeRecord : ItemComposite, ElContours.IEnvExplCategory
{
    /// <summary>
    /// Localization keys reused as the Description of the reflection and safety-factor properties
    /// below.
    /// </summary>
    public const WireCommonLocalizationDictionary RoHelpString = WireCommonLocalizationDictionary.RoHelpString;

    public const WireCommonLocalizationDictionary KCoefString = WireCommonLocalizationDictionary.KCoefString;

    private string _prototypeName;

    [ColumnInfo(Name = "PrototypeName")]
    [Property(Text = WireCommonLocalizationDictionary.PrototypeName, Category = WireCommonLocalizationDictionary.CategoryName)]
    public string PrototypeName
    {
        get
        {
            return _prototypeName;
        }
        set
        {
            _prototypeName = value;
            // Keeps the inherited Text equal to the prototype name every time the name is set.
            Text = value;
        }
    }

    /// <summary>
    /// Overridden only to attach column and property attributes; the value itself stays in the base
    /// class.
    /// </summary>
    [ColumnInfo(Name = "Category")]
    [Property(Text = PlatformLocalizationDictionary.Category, Category = WireCommonLocalizationDictionary.CategoryName)]
    public override string Category
    {
        get
        {
            return base.Category;
        }
        set
        {
            base.Category = value;
        }
    }

    /// <summary>
    /// PropertyOrder numbers group the properties: 200s for environment, 300s for lighting, 400s
    /// for reflections.
    /// </summary>
    [PropertyOrder(200)]
    [ColumnInfo(Name = "EnvRoomCategory")]
    [Property(Text = CaeProjectLocalizationDictionary.EnvRoomCategory, Category = WireCommonLocalizationDictionary.EnvironmentCategory)]
    public EnvRoomCategoryEnum EnvRoomCategory { get; set; }

    [PropertyOrder(201)]
    [ColumnInfo(Name = "EnvExplFzCategory")]
    [Property(Text = WireCommonLocalizationDictionary.EnvExplFzCategory, Category = WireCommonLocalizationDictionary.EnvironmentCategory)]
    public EnvFire123FzCategoryEnum EnvExplFzCategory { get; set; }

    [PropertyOrder(202)]
    [ColumnInfo(Name = "EnvExplCategory")]
    [Property(Text = WireCommonLocalizationDictionary.EnvExplCategory, Category = WireCommonLocalizationDictionary.EnvironmentCategory)]
    public EnvExplCategoryEnum EnvExplCategory { get; set; } = EnvExplCategoryEnum.ArsenalNotVeryFat;

    [PropertyOrder(203)]
    [ColumnInfo(Name = "EnvFireCategory")]
    [Property(Text = WireCommonLocalizationDictionary.EnvFireCategory, Category = WireCommonLocalizationDictionary.EnvironmentCategory)]
    public EnvFireCategoryEnum EnvFireCategory { get; set; } = EnvFireCategoryEnum.FireB;

    /// <summary>
    /// The filter type decides whether this is shown, based on the explosion category; the column
    /// binding does not depend on it.
    /// </summary>
    [ColumnInfo(Name = "EnvExplosionMixtureCategory")]
    [DynamicPropertyFilter(typeof(ElContours.PropertyVisible.PropertyVisible.EnvExplCategoryIsExplosion))]
    [PropertyOrder(204)]
    [Property(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureCategory, Category = WireCommonLocalizationDictionary.EnvironmentCategory)]
    public EnvExplosionMixtureCategoryEnum EnvExplosionMixtureCategory { get; set; }

    [PropertyOrder(205)]
    [ColumnInfo(Name = "EnvExplosionMixtureGroup")]
    [DynamicPropertyFilter(typeof(ElContours.PropertyVisible.PropertyVisible.EnvExplCategoryIsExplosion))]
    [Property(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureGroup, Category = WireCommonLocalizationDictionary.EnvironmentCategory)]
    public EnvExplosionMixtureGroupEnum EnvExplosionMixtureGroup { get; set; }

    [PropertyOrder(206)]
    [ColumnInfo(Name = "EnvSurrounding")]
    [Property(Text = WireCommonLocalizationDictionary.EnvSurrounding, Category = WireCommonLocalizationDictionary.EnvironmentCategory)]
    public EnvSurroundingEnum EnvSurrounding { get; set; }

    [PropertyOrder(207)]
    [ColumnInfo(Name = "EnvTemperature")]
    [Property(Text = WireCommonLocalizationDictionary.EnvTemperature, Category = WireCommonLocalizationDictionary.EnvironmentCategory)]
    public double EnvTemperature { get; set; } = 20d;

    /// <summary>
    /// Stored as a string rather than the enum. The default is the localized text of DirectForT5,
    /// so it depends on the language active when the record is built. A column value that is an
    /// enum member name goes through EnvironmentLightLookCategoryColumnInfoConverter.
    /// </summary>
    [PropertyOrder(301)]
    [ColumnInfo(Name = "EnvLightLookCategory")]
    [Property(Text = ElsLocalizationDictionary.EnvLightLookCategory, Category = WireCommonLocalizationDictionary.LmCategoryName)]
    [TypeConverter(typeof(EnvironmentLightLookCategoryConverter))]
    [ColumnInfoConverter(typeof(EnvironmentLightLookCategoryColumnInfoConverter))]
    public string EnvLightLookCategory { get; set; } = WireCommonLocalizationDictionary.DirectForT5.GetLocalizedString();

    [PropertyOrder(302)]
    [ColumnInfo(Name = "EnvLumLl")]
    [Property(Text = ElsLocalizationDictionary.EnvLumLl, Category = WireCommonLocalizationDictionary.LmCategoryName)]
    [TypeConverter(typeof(LumScalesProvider))]
    public double EnvLumLl { get; set; }  = 100d;

    /// <summary>
    /// Has no ColumnInfo of its own, so it reaches the table only through the metre-valued
    /// WorkSurfaceHeight column below.
    /// </summary>
    [PropertyOrder(304)]
    [Property(Text = ElsLocalizationDictionary.WorkSurfaceHeightMm, Category = WireCommonLocalizationDictionary.LmCategoryName)]
    public double WorkSurfaceHeightMm { get; set; } = 800d;


    [PropertyOrder(305)]
    [ColumnInfo(Name = "SafeCoefK")]
    [Property(Text = WireCommonLocalizationDictionary.SafeCoefK, Category = WireCommonLocalizationDictionary.LmCategoryName, Description = KCoefString)]
    public double SafeCoefK { get; set; } = 1.3d;

    /// <summary>
    /// Defaults are 0.7 for the ceiling, 0.5 for walls and 0.3 for the floor; RoHelpString supplies
    /// the description text.
    /// </summary>
    [PropertyOrder(400)]
    [Property(Text = WireCommonLocalizationDictionary.CeilReflection, Description = RoHelpString, Category = WireCommonLocalizationDictionary.ReflectionCategory)]
    [ColumnInfo(Name = "CeilReflection")]
    public double CeilReflection { get; set; } = 0.7d;

    [PropertyOrder(401)]
    [Property(Text = WireCommonLocalizationDictionary.WallReflection, Description = RoHelpString, Category = WireCommonLocalizationDictionary.ReflectionCategory)]
    [ColumnInfo(Name = "WallReflection")]
    public double WallReflection { get; set; } = 0.5d;

    [PropertyOrder(402)]
    [Property(Text = WireCommonLocalizationDictionary.FloorReflection, Description = RoHelpString, Category = WireCommonLocalizationDictionary.ReflectionCategory)]
    [ColumnInfo(Name = "FloorReflection")]
    public double FloorReflection { get; set; } = 0.3d;

    /// <summary>
    /// Metre view of WorkSurfaceHeightMm, bound to the WorkSurfaceHeight column. Setting 0.8 stores
    /// 800, and the default 800 reads back as 0.8. The Obsolete attribute makes the compiler warn
    /// on direct use.
    /// </summary>
    [ColumnInfo(Name = "WorkSurfaceHeight")]
    [Obsolete]
    public double WorkSurfaceHeight
    {
        set
        {
            WorkSurfaceHeightMm = value * 1000;
        }
        get
        {
            return WorkSurfaceHeightMm / 1000;
        }
    }

    /// <inheritdoc />
    public override IEnumerable<Enum> Images => new List<Enum> { WireCommon.Db.Images.PrototypeOneRecord };
}

/// <summary>
/// Root item holding the prototype records of one file. IsCategorized is set on construction, and
/// CreateItemCollection makes a collection typed to ElRoomPrototypeRecord with this master as
/// owner.
/// </summary>
internal class RoomRecordMaster : ItemComposite
{
    public RoomRecordMaster()
    {
        IsCategorized = true;
    }

    /// <inheritdoc />
    protected override IItemCollection<IItem> CreateItemCollection()
    {
        return new ItemCollection<ElRoomPrototypeRecord>(this);
    }

    /// <inheritdoc />
    public override IEnumerable<Enum> Images => new List<Enum> { WireCommon.Db.Images.MasterRecord };
}


/// <summary>
/// Maps light-look category enum names to the string value of the matching member.
/// </summary>
public sealed class EnvironmentLightLookCategoryColumnInfoConverter : IColumnInfoConverter
{
    /// <inheritdoc />
    public object Convert(object value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        // Enum.Parse matches member names case-sensitively and also accepts numeric text. Any
        // other text throws, and IsNeedConvert reports whether this parse would succeed.
        var category = (EnvLightLookCategoryEnum)Enum.Parse(typeof(EnvLightLookCategoryEnum), value.ToString());
        return category.GetStringValue();
    }

    /// <inheritdoc />
    public bool IsNeedConvert(object value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        // True for text that parses as an EnvLightLookCategoryEnum name or number. Strings
        // matching no member return false and are left unconverted.
        return Enum.TryParse(value.ToString(), out EnvLightLookCategoryEnum _);
    }
}
