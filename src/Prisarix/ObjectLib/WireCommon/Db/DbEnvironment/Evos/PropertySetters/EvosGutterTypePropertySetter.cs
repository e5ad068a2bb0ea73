/*
 * Converts an ScsGutterType into one of the allowed values of the tray-type catalog property and
 * passes it to the base class's SetCustomEnumPropertyValue. The value is picked by a fixed
 * position in RangeValidValues, so the order of that list decides which tray type is written.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;

/// <inheritdoc />
public sealed class EvosGutterTypePropertySetter : EvosPropertySetter<ScsGutterType>
{
    /// <inheritdoc />
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, ScsGutterType propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
        return SetCustomEnumPropertyValue(CommonFamilies.КаталогКабельныйЛоток.ТипЛотка, evosProperties, GetGutterTypeName(propertyValue));
    }

    private static string? GetGutterTypeName(ScsGutterType propertyValue)
    {
        switch (propertyValue)
        {
            case ScsGutterType.UNKNOWN:
                // UNKNOWN maps to the fifth allowed value (index 4), not to the first. NOT_PERFO,
                // PERFO, WIRED and LADDER take indexes 0 to 3 in turn.
                return CommonFamilies.КаталогКабельныйЛоток.ТипЛотка.RangeValidValues[4];
            case ScsGutterType.NOT_PERFO:
                return CommonFamilies.КаталогКабельныйЛоток.ТипЛотка.RangeValidValues[0];
            case ScsGutterType.PERFO:
                return CommonFamilies.КаталогКабельныйЛоток.ТипЛотка.RangeValidValues[1];
            case ScsGutterType.WIRED:
                return CommonFamilies.КаталогКабельныйЛоток.ТипЛотка.RangeValidValues[2];
            case ScsGutterType.LADDER:
                return CommonFamilies.КаталогКабельныйЛоток.ТипЛотка.RangeValidValues[3];
            default:
                // Any other value, such as an out-of-range cast, yields null, and that null is
                // passed on as is to SetCustomEnumPropertyValue.
                return null;
        }
    }
}
