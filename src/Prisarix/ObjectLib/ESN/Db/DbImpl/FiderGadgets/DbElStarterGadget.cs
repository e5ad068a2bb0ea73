/*
 * Shows a soft-starter record as a fider gadget. It exposes the nominal current and the lower and
 * upper non-trip current bounds, each 0 without a record. The bound fields show only when the
 * HasDbObjectAndDbDeviceTypeStarter filter allows. The count follows the record's pole count for
 * power gadgets. The characteristics string always holds the nominal current and adds the bounds
 * only for records of device type STARTER.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Text;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using SequenceDeviceType = Prisarix.ObjectLib.ESN.Db.ElsEnums.ElDeviceTypeEnum;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Устройство плавного пуска
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElStarterGadget : DbObjectProvider
{
    /// <summary>
    /// DbIdType and GetGadgetType both name DbElStarter.
    /// </summary>
    public override Type? DbIdType => typeof(DbElStarter);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType() => typeof(DbElStarter);

    /// <summary>
    /// Номинальный ток
    /// </summary>
    [PropertyOrder(101)]
    [Property(Text = WireCommonLocalizationDictionary.НоминальныйТок, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    public double Inom => (DbObject as DbElStarter)?.DbNominalCur ?? 0;

    /// <summary>
    /// Нижняя граница диапазона несрабатывания
    /// </summary>
    [PropertyOrder(102)]
    [DynamicPropertyFilter(typeof(HasDbObjectAndDbDeviceTypeStarter))]
    [Property(Text = ElsLocalizationDictionary.НижняяГраницаДиапазонаНесрабатывания_А, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    public double LowBound => (DbObject as DbElStarter)?.LowBoundFaultCurrent ?? 0;

    /// <summary>
    /// Верхняя граница диапазона несрабатывания
    /// </summary>
    [PropertyOrder(103)]
    [DynamicPropertyFilter(typeof(HasDbObjectAndDbDeviceTypeStarter))]
    [Property(Text = ElsLocalizationDictionary.ВерхняяГраницаДиапазонаНесрабатывания_А, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    public double HightBound => (DbObject as DbElStarter)?.HightBoundFaultCurrent ?? 0;

    /// <summary>
    /// Кол-во
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = PlatformLocalizationDictionary.Count, Category = PlatformLocalizationDictionary.Характеристики, ReadOnly = true)]
    public override int Count
    {
        get
        {
            // A non-power gadget counts 1, and so does one without a DbElStarter record. Otherwise
            // DbPoleCount is converted by CalculateCountByPhaseCount.
            if (FiderGadgetType != ElFiderGadgetType.POWER)
            {
                return 1;
            }

            if (DbObject is DbElStarter starter)
            {
                return CalculateCountByPhaseCount(starter.DbPoleCount);
            }

            return 1;
        }
        // The setter ignores the value, so the count stays derived.
        set
        {
        }
    }

    /// <summary> Технические характеристики эл.устройства </summary>
    protected override string FiderGadgetCharacteristics
    {
        get
        {
            StringBuilder stf = new StringBuilder();
            // The nominal-current part is always written, and it is formatted with DoubleParser,
            // while the bounds below use invariant formatting.
            stf.Append(string.Format(ElsLocalizationDictionary.In__0_А.GetLocalizedString(), DoubleParser.ToString(Inom, null)));

            if (DbObject is DbElStarter starter)
            {
                // The bounds are appended only when the record's device type is STARTER, so other
                // device types show just the nominal current.
                if (starter.DbDeviceType == SequenceDeviceType.STARTER)
                {
                    stf.Append(string.Format(ElsLocalizationDictionary.Imin__0_АImax__1_А.GetLocalizedString(),
                        LowBound.ToInvariantString(),
                        HightBound.ToInvariantString()));
                }
            }

            return stf.ToString();
        }
    }
}
