/*
 * Row type for the cabling table. The two-point constructor stores the MainObject of each end, and
 * everything else about the ends is derived from those two objects. From and To resolve each end
 * to a vertical cable object: either the object itself, or its MainAcadNodeOwner when that is one.
 * LabelFrom and LabelTo build the matching text in the same order. Wire length is shown in several
 * roundings from WireLengthValue, and box length likewise from CanalLengthValue.
 */
using System.Globalization;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.SCS;
using Math = System.Math;

namespace Prisarix.OPS.Reports;

[OpsTableCablingTableAttribute(Text = WireCommonLocalizationDictionary.Кабельная_система)]
public sealed class OpsTableCablingRecord
{
    #region Конструкторы

    /// <summary>
    /// Leaves both ends null, so From and To return null and both labels return an empty string.
    /// </summary>
    public OpsTableCablingRecord()
    {
    }

    public OpsTableCablingRecord(IPointItem startPoint, IPointItem endPoint)
    {
        // Both points are required. Only their MainObject values are kept.
        Guard.ThrowIf.Argument.IsNull(endPoint);
        Guard.ThrowIf.Argument.IsNull(startPoint);

        FromDevice = startPoint.MainObject;
        ToDevice = endPoint.MainObject;
    }

    #endregion

    #region Свойства

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Номер_сегмента)]
    public string SegmentNumber { get; set; }

    /// <summary>
    /// Get-only and private, so only the constructor can set the ends.
    /// </summary>
    private IAcadObject FromDevice { get; }

    private IAcadObject ToDevice { get; }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.ШЛ)]
    public ScsVerticalCableObject From
    {
        get
        {
            // Если устройство не задано, то возвращаем пустое значение
            if (FromDevice == null)
            {
                return null;
            }

            // Иначе ищем ствол в узле устройства
            if (FromDevice is ScsVerticalCableObject trace)
            {
                return trace;
            }

            if (FromDevice.MainAcadNodeOwner is ScsVerticalCableObject nodeTrace)
            {
                return nodeTrace;
            }

            return null;
        }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.ВЛ)]
    public ScsVerticalCableObject To
    {
        get
        {
            // Если устройство не задано, то возвращаем пустое значение
            if (ToDevice == null)
            {
                return null;
            }

            // Иначе ищем ствол в узле устройства
            if (ToDevice is ScsVerticalCableObject trace)
            {
                return trace;
            }

            if (ToDevice.MainAcadNodeOwner is ScsVerticalCableObject nodeTrace)
            {
                return nodeTrace;
            }

            return null;
        }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.ШЛ_N)]
    public string LabelFrom
    {
        get
        {
            // Если устройство не задано, то возвращаем пустое значение
            if (FromDevice == null)
            {
                return "";
            }

            // Иначе ищем ствол в узле устройства
            if (FromDevice is ScsVerticalCableObject trace)
            {
                return trace.Label;
            }

            // For an end whose node owner is a vertical cable, the owner's label and the device's
            // label are joined by a space. A non-IOpsDevice end yields null, which leaves "Label "
            // with a trailing space.
            if (FromDevice.MainAcadNodeOwner is ScsVerticalCableObject nodeTrace)
            {
                return nodeTrace.Label + " " + (FromDevice as IOpsDevice)?.Label;
            }

            return string.Empty;
        }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.ВЛ_N)]
    public string LabelTo
    {
        get
        {
            // Если устройство не задано, то возвращаем пустое значение
            if (ToDevice == null)
            {
                return string.Empty;
            }


            // Иначе ищем ствол в узле устройства
            if (ToDevice is ScsVerticalCableObject trace)
            {
                return trace.Label;
            }

            if (ToDevice.MainAcadNodeOwner is ScsVerticalCableObject nodeTrace)
            {
                return nodeTrace.Label + " " + (ToDevice as IOpsDevice)?.Label;
            }

            return string.Empty;
        }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Провод)]
    public ElWire Wire { get; set; }

    /// <summary>
    /// Raw length. The string properties below are derived from it and are empty when it is 0 or
    /// negative.
    /// </summary>
    public double WireLengthValue { get; set; }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Длина_огибающая_м)]
    public string WireLength
    {
        get
        {
            if (WireLengthValue <= 0)
            {
                return string.Empty;
            }

            // Rounds up to a whole number, so 12.1 becomes 13.
            return DoubleParser.ToString(Math.Ceiling(WireLengthValue), (string)null);
        }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Длина_огибающая_точность_1_знак)]
    public string WireLengthPrecision1
    {
        get
        {
            if (WireLengthValue <= 0)
            {
                return string.Empty;
            }

            // Math.Round rounds half to even by default, so 2.25 becomes 2.2. Formatting uses the
            // current culture's decimal separator.
            return Math.Round(WireLengthValue, 1).ToString(CultureInfo.CurrentCulture);
        }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Длина_огибающая_точность_2_знака)]
    public string WireLengthPrecision2
    {
        get
        {
            if (WireLengthValue <= 0)
            {
                return string.Empty;
            }

            // Two-decimal rounding, for example 3.14159 becomes 3.14.
            return Math.Round(WireLengthValue, 2).ToString(CultureInfo.CurrentCulture);
        }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Длина_огибающая_точность_0_01)]
    public string WireLength2Digits
    {
        get
        {
            if (WireLengthValue <= 0)
            {
                return string.Empty;
            }

            // Produces the same two-decimal value as WireLengthPrecision2.
            return Math.Round(WireLengthValue, 2).ToString(CultureInfo.CurrentCulture);
        }
    }
    
    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Канал)]
    public string Canal { get; set; }

    /// <summary>
    /// A free-text value that is set independently of CanalLengthValue.
    /// </summary>
    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Коробка)]
    public string CanalLength { get; set; }

    /// <summary>
    /// Box length source value. Unlike the wire lengths, it is shown even when it is 0 or negative.
    /// </summary>
    public double CanalLengthValue { get; set; }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Длина_коробка_точность_0_1)]
    public double CanalLengthPrecision1
    {
        // Returns a double rounded half to even to one decimal, so 1.25 becomes 1.2.
        get { return Math.Round(CanalLengthValue, 1); }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Длина_коробка_точность_0_01)]
    public double CanalLengthPrecision2
    {
        get { return Math.Round(CanalLengthValue, 2); }
    }

    [OpsTableCablingFieldAttribute(Text = WireCommonLocalizationDictionary.Длина_коробка_точность_005)]
    public double CanalLength2Digits
    {
        // Produces the same two-decimal value as CanalLengthPrecision2.
        get { return Math.Round(CanalLengthValue, 2); }
    }

    #endregion
}
