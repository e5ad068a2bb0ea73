/*
 * Supplies the cos φ power factor for the Evos catalog AC load, limited to the zero-to-one range
 * by its base class. Heating equipment always gets 1.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;

using Prisarix.CAE.Db.Evos;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Electrica;
using EvosPropertySetters = Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Evos.PropertySetters.Catalog.ACLoads;

public sealed class EvosPowerFactorCosPhiPropertySetter : EvosPropertySetters.ZeroToOneDoublePropertySetter
{
    /// <summary>
    /// Only a TechnicalEquip of the Heating category is overridden: heating with 0.85 yields 1. Any
    /// other object, or any other category, passes through unchanged, e.g. an engine keeps 0.85.
    /// </summary>
    protected override double PreProcessValue(object obj, double propertyValue)
    {
        if (!(obj is TechnicalEquip te))
        {
            return propertyValue;
        }

        if (te.LoadCategory != LoadingCategory.Heating)
        {
            return propertyValue;
        }

        return 1;
    }

    protected override IExchangePropertyDescription<ZeroToOneScalar> PropertyDescription =>
        CommonFamilies.КаталогЭлектроприемникПеременногоТока.КоэффициентМощностиCosϕ;
}
