/*
 * Shared base for length setters that take millimetres. It fixes the conversion to
 * DoubleToLengthConverter and leaves only the target property to each subclass.
 */
using Prisarix.CAE.Db.Evos.Converters;
using Evos.Api.Model;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;

public abstract class LengthFromMillimetersPropertySetterBase
    : NonNegativeDoublePropertySetter<Length>
{
    /// <summary>
    /// Re-declared abstract so that every concrete subclass must name its own target property.
    /// </summary>
    protected abstract override IExchangePropertyDescription<Length> PropertyDescription { get; }

    protected override bool TryCreatePropertyValue(double propertyValue, out Length evosPropertyValue)
        => DoubleToLengthConverter.TryConvertFromMillimeter(propertyValue, out evosPropertyValue);
}
