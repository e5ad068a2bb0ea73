/*
 * Shows a residual-current device record as a fider gadget. It exposes the record's nominal
 * current and a trip-current setting that the user picks from a list parsed from the record's
 * CurrentScaleUzo. The chosen value is stored on the gadget and saved as a primitive. The count
 * depends on both the parent fider's PoleCount and the device's own pole layout. The
 * characteristics string combines the nominal current and the setting, both in invariant format.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// УЗО.
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElUzoGadget : DbObjectProvider
{
    #region Fields

    /// <summary>
    /// Holds the chosen differential setting, and it is 0 until set.
    /// </summary>
    private double _currentUzo;

    #endregion

    /// <summary>
    /// DbIdType and GetGadgetType both name DbElUzo.
    /// </summary>
    public override Type? DbIdType => typeof(DbElUzo);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType()
    {
        return typeof(DbElUzo);
    }

    /// <summary>
    /// Номинальный ток
    /// </summary>
    [PropertyOrder(100)]
    [Property(Text = WireCommonLocalizationDictionary.НоминальныйТок, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    public double Inom => (DbObject as DbElUzo)?.DbNominalCur ?? 0;

    /// <summary>
    /// Уставка УЗО
    /// </summary>
    [PropertyOrder(104)]
    [Property(Text = ElsLocalizationDictionary.ТокУставкиДифференциальногоРасцепителяI__MA, Category = PlatformLocalizationDictionary.Данные)]
    [TypeConverter(typeof(CurrentUzoValuesProvider))]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public double CurrentUzo
    {
        get => _currentUzo;
        set
        {
            // Any value is stored, and the value list only supplies choices.
            _currentUzo = value;
            // Signals a RectTitle change so that displays bound to the title refresh.
            InvokePropertyChanged(nameof(RectTitle));
        }
    }

    /// <summary>
    /// Кол-во
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = PlatformLocalizationDictionary.Count, Category = PlatformLocalizationDictionary.Характеристики, ReadOnly = true)]
    public override int Count
    {
        get
        {
            // Non-power gadgets always count 1.
            if (FiderGadgetType != ElFiderGadgetType.POWER)
            {
                return 1;
            }

            var uzo = DbObject as DbElUzo;
            if (uzo != null)
            {
                var fider = Parent as DbElFiderKitItem;
                if (fider is not null)
                {
                    // A single-phase fider needs one device whatever the device's pole layout.
                    if (fider.PoleCount == PhaseCountEnum.ONE)
                    {
                        return 1;
                    }
                    else
                        if (fider.PoleCount == PhaseCountEnum.DEUCE)
                    {
                        // In a DEUCE fider the count depends on the device's pole layout. For
                        // example, a PC_2P device gives 2, and a PC_1PN device gives 3.
                        switch (uzo.DbPoleCount)
                        {
                            // An unset pole layout is counted like PC_1PN.
                            case Model.ElUzoPoleCountEnum.NOT_SET:
                            case Model.ElUzoPoleCountEnum.PC_1PN:
                                return 3;
                            case Model.ElUzoPoleCountEnum.PC_2P:
                                return 2;
                            // PC_3P, PC_3PN, PC_4P and any unlisted value count as one device.
                            case Model.ElUzoPoleCountEnum.PC_3P:
                            case Model.ElUzoPoleCountEnum.PC_3PN:
                            case Model.ElUzoPoleCountEnum.PC_4P:
                            default:
                                return 1;
                        }
                    }
                }
            }

            // Reached when there is no DbElUzo record or no DbElFiderKitItem parent, or when the
            // fider's PoleCount is neither ONE nor DEUCE.
            return 1;
        }
        set
        {
        }
    }

    /// <summary> Технические характеристики эл.устройства </summary>
    protected override string FiderGadgetCharacteristics
    {
        get
        {
            #region string +

            return string.Format(
                    ElsLocalizationDictionary.In__0_АI___1_МА.GetLocalizedString(),
                    Inom.ToInvariantString(),
                    CurrentUzo.ToInvariantString());
            #endregion
        }
    }

    /// <summary>
    /// Провайдер зависимого списка
    /// уставки УЗО
    /// </summary>
    private sealed class CurrentUzoValuesProvider : ValueListConverter<DbElUzoGadget, double>
    {
        /// <summary>
        /// Parses CurrentScaleUzo into the offered settings. It returns an empty list when the
        /// gadget is null or its record is not a DbElUzo.
        /// </summary>
        protected override List<double> GetValues(DbElUzoGadget uzo)
        {
            if (uzo?.DbObject is DbElUzo dbUzo)
            {
                return StringToDoubleParser.ConvertStringToDoubleList(dbUzo.CurrentScaleUzo);
            }

            return new List<double>();
        }
    }
}
