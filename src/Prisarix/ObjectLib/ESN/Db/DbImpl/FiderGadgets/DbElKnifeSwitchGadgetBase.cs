/*
 * Base for gadgets whose record derives from DbElKnifeSwitchBase. It exposes the record's nominal
 * current, which is 0 without a record, and a count based on poles. It also builds a
 * characteristics string of the form "In=<current>A". Subclasses only supply the record type.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Extensions;
// ReSharper disable StringLiteralTypo

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Рубильник
/// </summary>
public abstract class DbElKnifeSwitchGadgetBase : DbObjectProvider
{
    /// <summary>
    /// Номинальный ток
    /// </summary>
    [PropertyOrder(100)]
    [Property(Text = WireCommonLocalizationDictionary.НоминальныйТок, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    public double Inom =>
        (DbObject as DbElKnifeSwitchBase)?.DbNominalCur ?? 0;

    /// <summary>
    /// Кол-во
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = PlatformLocalizationDictionary.Count, Category = PlatformLocalizationDictionary.Характеристики, ReadOnly = true)]
    public override int Count
    {
        // A non-power gadget counts 1, and so does a power gadget without a matching record.
        // Otherwise the record's Poles value is converted by CalculateCountByPhaseCount.
        get
        {
            if (FiderGadgetType != ElFiderGadgetType.POWER)
            {
                return 1;
            }

            if (DbObject is DbElKnifeSwitchBase knifeSwitch)
            {
                return CalculateCountByPhaseCount(knifeSwitch.Poles);
            }

            return 1;
        }
        // The setter does nothing, so the count cannot be overridden from the grid.
        set
        {
        }
    }

    /// <summary> Технические характеристики эл.устройства </summary>
    protected override string FiderGadgetCharacteristics =>
        $"In={DoubleParser.ToString(Inom, null)}A   ";
}
