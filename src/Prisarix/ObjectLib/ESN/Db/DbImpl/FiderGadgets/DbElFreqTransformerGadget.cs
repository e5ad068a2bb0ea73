/*
 * Shows a frequence-transformer record as a fider gadget in the property grid. The gadget shows
 * the record's nominal power, which is 0 when there is no record, read only. It also shows a
 * derived count and a characteristics string built from the power. The toolbar comes from
 * DbElFiderGadgetRectMenu through the attribute.
 */
using System;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Platform.Localization;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Трансформатор частоты
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElFreqTransformerGadget : DbObjectProvider
{
    /// <summary>
    /// Both DbIdType and GetGadgetType name DbElFrequenceTransformer and must be kept in step.
    /// </summary>
    public override Type? DbIdType => typeof(DbElFrequenceTransformer);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType()
    {
        return typeof(DbElFrequenceTransformer);
    }

    /// <summary>
    /// Номинальная мощьность
    /// </summary>
    [PropertyOrder(100)]
    [Property(
        Text = ElsLocalizationDictionary.НоминальнаяМощьностьPn_КВт,
        Category = PlatformLocalizationDictionary.Характеристики,
        ReadOnly = true)]
    public double Pnom => (DbObject as DbElFrequenceTransformer)?.DbPower ?? 0;

    /// <summary>
    /// Кол-во
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = PlatformLocalizationDictionary.Count, Category = PlatformLocalizationDictionary.Характеристики, ReadOnly = true)]
    public override int Count
    {
        // Only a power gadget can count more than one unit. It returns 3 when a single-phase
        // transformer (PhaseCount ONE) sits in a fider whose PoleCount is DEUCE, and every other
        // case yields 1. For example, a three-phase transformer in that fider gives 1.
        get
        {
            if (FiderGadgetType != ElFiderGadgetType.POWER)
            {
                return 1;
            }

            var transformer = DbObject as DbElFrequenceTransformer;
            if (transformer != null)
            {
                var poleCount = Parent as DbElFiderKitItem;
                if (poleCount != null)
                {
                    if (poleCount.PoleCount == PhaseCountEnum.DEUCE)
                    {
                        if (transformer.PhaseCount == PhaseCountEnum.ONE)
                        {
                            return 3;
                        }
                    }
                }
            }

            return 1;
        }
        // The setter ignores the value, so Count always stays derived from the record and the
        // parent fider.
        set
        {
        }
    }

    /// <summary> Технические характеристики эл.устройства </summary>
    protected override string FiderGadgetCharacteristics => string.Format(
        ElsLocalizationDictionary.Pn__0_кВт.GetLocalizedString(),
        DoubleParser.ToString(Pnom, null));
}
