/*
 * Points the inherited millimetre-based length setter at the width property of the height-by-width
 * catalog family, which it shares with the height setter.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;

public sealed class EvosDimensionsWidthPropertySetter : LengthFromMillimetersPropertySetterBase
{
    protected override IExchangePropertyDescription<Length> PropertyDescription
        => CommonFamilies.КаталогРазмерыВысотаХШирина.Ширина;
}
