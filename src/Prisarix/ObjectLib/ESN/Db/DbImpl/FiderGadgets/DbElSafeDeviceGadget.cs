/*
 * Shows a fuse record as a fider gadget and adds a fuse-link setting current that the user
 * chooses. CurrentValuesProvider fills the choices for that setting from the record's CurrentScale
 * string. The chosen value is stored on the gadget, saved as a primitive, and shown in the
 * characteristics string. The count follows the record's pole count for power gadgets.
 */
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Предохранитель
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElSafeDeviceGadget : DbObjectProvider
{
    #region Fields

    /// <summary>
    /// Holds the user's chosen setting, and it is 0 until one is set.
    /// </summary>
    private double _current;

    #endregion

    /// <summary>
    /// Уставка введённая пользователем
    /// </summary>
    [PropertyOrder(106)]
    [Property(Text = ElsLocalizationDictionary.ТокУставкиПлавкойВставкиIr_А, Category = PlatformLocalizationDictionary.Данные)]
    [TypeConverter(typeof(CurrentValuesProvider))]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public double Current
    {
        get => _current;
        set
        {
            // Any value is accepted, so the value list only offers choices and does not restrict
            // what can be stored.
            _current = value;
            // Signals a RectTitle change so that displays bound to the title refresh after the
            // setting changes.
            InvokePropertyChanged(nameof(RectTitle));
        }
    }

    /// <summary>
    /// DbIdType and GetGadgetType both name DbElSafeDevice.
    /// </summary>
    public override Type? DbIdType => typeof(DbElSafeDevice);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType()
    {
        return typeof(DbElSafeDevice);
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
            // Only power gadgets that have a DbElSafeDevice record derive their count from
            // DbPoleCount, and all others count 1.
            if (FiderGadgetType != ElsEnums.ElFiderGadgetType.POWER)
            {
                return 1;
            }

            if (DbObject is DbElSafeDevice safeDevice)
            {
                return CalculateCountByPhaseCount(safeDevice.DbPoleCount);
            }

            return 1;
        }
        // The setter ignores the value.
        set
        {
        }
    }

    /// <summary> Технические характеристики эл.устройства </summary>
    protected override string FiderGadgetCharacteristics => string.Format(
        ElsLocalizationDictionary.Ir__0_А.GetLocalizedString(),
        DoubleParser.ToString(Current, null));
}

/// <summary>
/// Провайдер зависимого списка
/// уставок для предохранителя
/// </summary>
public class CurrentValuesProvider : ValueListConverter<DbElSafeDeviceGadget, double>
{
    /// <summary>
    /// Parses the record's CurrentScale into the list of offered settings. It returns an empty list
    /// when the gadget is null or has no DbElSafeDevice record.
    /// </summary>
    protected override List<double> GetValues(DbElSafeDeviceGadget gadget)
    {
        if (gadget?.DbObject is DbElSafeDevice safeDevice)
        {
            return StringToDoubleParser.ConvertStringToDoubleList(safeDevice.CurrentScale);
        }

        return new List<double>();
    }
}
