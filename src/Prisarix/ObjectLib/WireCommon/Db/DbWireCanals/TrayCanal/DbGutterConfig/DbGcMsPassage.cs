/*
 * Describes a transitional connecting section of a gutter configuration: horizontal when
 * PassageType is 0, vertical for any other value. PassageType drives the displayed text, the tree
 * icon (together with IsEnabled), and which fitting and cover series the two series properties
 * offer through the nested filters. Because IsSubDbElements is true, the inherited context menu
 * also offers adding accessories.
 */
#region

using System;
using System.Collections.Generic;
using Prisarix.Data;
using static Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using static Prisarix.ObjectLib.WireCommon.Db.Images;
using Prisarix.Kit.Reflection;

#endregion

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

[ItemSerializable]
public sealed class DbGcMsPassage : DbGcMsPart
{
    protected override bool IsSubDbElements => true;

    public override string Category =>
        LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(
            WireCommonLocalizationDictionary.СекцияСоединительнаяПереходная);

    public override string Text
    {
        // Computed from PassageType on every read; for example, PassageType 1 or -1 both give the
        // vertical label.
        get =>
            PassageType == 0
                ? LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(
                    WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяГоризонтальная)
                : LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(
                    WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяВертикальная);
        // Assignments are discarded, so the label always follows PassageType.
        set { }
    }

    [DatabaseSerializable]
    public int PassageType { get; set; }

    /// <summary>
    /// Visibility is decided by the dynamic filter. The converter lists series of DbScsGcFitting
    /// records that PassageSeriaFilter accepts for this instance.
    /// </summary>
    [PropertyOrder(800)]
    [DynamicPropertyFilter(typeof(IsDbGcMsPartsEnabledAndUse))]
    [Property(Text = nameof(WireCommonLocalizationDictionary.СерияСоединителя),
        Category = nameof(WireCommonLocalizationDictionary.СекцияПереходнаяГоризонтальная),
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, PassageSeriaFilter>), HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string PassageSeria { get; set; }

    /// <summary>
    /// Lists cover series from DbScsGcCoverUnit records, narrowed by PassageCoverSeriaFilter to the
    /// cover type that matches the passage direction.
    /// </summary>
    [PropertyOrder(801)]
    [DynamicPropertyFilter(typeof(IsDbGcMsPartsEnabledAndUse))]
    [Property(Text = nameof(WireCommonLocalizationDictionary.СерияКрышки),
        Category = nameof(WireCommonLocalizationDictionary.СекцияПереходнаяГоризонтальная),
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcCoverUnit, PassageCoverSeriaFilter>),
        HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string PassageCoverSeria { get; set; }

    /// <summary>
    /// Picks one of four icons: PassageType selects horizontal or vertical, and IsEnabled selects
    /// the filled or empty variant. For example, type 0 with IsEnabled false gives
    /// PassageGorizontalEmpty.
    /// </summary>
    public override IEnumerable<Enum> Images =>
        new List<Enum>
        {
            PassageType == 0
                ? IsEnabled
                    ? WireCommon.Db.Images.PassageGorizontal
                    : WireCommon.Db.Images.PassageGorizontalEmpty
                : IsEnabled
                    ? WireCommon.Db.Images.PassageVertical
                    : WireCommon.Db.Images.PassageVerticalEmpty
        };

    private sealed class PassageSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>
    {
        public bool Filter(DbScsGcFitting gutterFitting, object currentObject)
        {
            // Accepts a fitting only when its FittingType matches the passage direction:
            // HORIZONTAL_PASSAGE for type 0, VERTICAL_PASSAGE otherwise. Fittings of any other
            // type are rejected, and currentObject is read as the passage being edited.
            var dbGcMsPassage = currentObject as DbGcMsPassage;
            if (dbGcMsPassage.PassageType == 0 &&
                gutterFitting.FittingType == ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE)
            {
                return true;
            }

            if (dbGcMsPassage.PassageType != 0 && gutterFitting.FittingType == ScsGutterFittingTypeEnum.VERTICAL_PASSAGE)
            {
                return true;
            }

            return false;
        }
    }


    private sealed class PassageCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGcCoverUnit>
    {
        public bool Filter(DbScsGcCoverUnit gutterCoverCanal, object currentObject)
        {
            // Works the same way for covers: type 0 accepts HORIZONTAL_PASSAGE covers, any other
            // type accepts VERTICAL_PASSAGE, and all other cover types are rejected.
            var dbGcMsPassage = currentObject as DbGcMsPassage;
            if (dbGcMsPassage.PassageType == 0 && gutterCoverCanal.CoverType == ScsGcCoverType.HORIZONTAL_PASSAGE)
            {
                return true;
            }

            if (dbGcMsPassage.PassageType != 0 && gutterCoverCanal.CoverType == ScsGcCoverType.VERTICAL_PASSAGE)
            {
                return true;
            }

            return false;
        }
    }
}
