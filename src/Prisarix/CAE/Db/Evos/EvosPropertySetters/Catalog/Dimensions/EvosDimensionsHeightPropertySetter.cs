/*
 * Points the inherited millimetre-based length setter at the height property of the
 * height-by-width catalog family, which it shares with the width setter.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;

public sealed class EvosDimensionsHeightPropertySetter : LengthFromMillimetersPropertySetterBase
{
    protected override IExchangePropertyDescription<Length> PropertyDescription
        => CommonFamilies.КаталогРазмерыВысотаХШирина.Высота;
}
