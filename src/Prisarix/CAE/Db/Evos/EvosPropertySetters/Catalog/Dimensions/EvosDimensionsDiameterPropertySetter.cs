/*
 * Points the inherited millimetre-based length setter at the catalog diameter property; conversion
 * and validation come entirely from the base class.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;

public sealed class EvosDimensionsDiameterPropertySetter : LengthFromMillimetersPropertySetterBase
{
    protected override IExchangePropertyDescription<Length> PropertyDescription
        => CommonFamilies.КаталогРазмерыДиаметр.Диаметр;
}
