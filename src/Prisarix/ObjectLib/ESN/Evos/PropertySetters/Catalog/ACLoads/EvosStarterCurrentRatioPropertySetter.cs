/*
 * Supplies the ratio of starting to rated current for the Evos catalog AC load as a non-negative
 * scalar. Heating and board loads are forced to 1, and other loads keep their own value.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;

using Prisarix.CAE.Db.Evos;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Electrica;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using NonNegativeScalar = Prisarix.Common.InternationalSystemOfUnits.NonNegativeScalar;
using EvosPropertySetters = Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Evos.PropertySetters.Catalog.ACLoads;

public sealed class EvosStarterCurrentRatioPropertySetter : EvosPropertySetters.NonNegativeDoublePropertySetter<NonNegativeScalar>
{
    /// <summary>
    /// Examples: an engine with ratio 7 keeps 7, while a Heating or Board item given 7 yields 1. An
    /// object that is not a TechnicalEquip always keeps its value.
    /// </summary>
    protected override double PreProcessValue(object obj, double propertyValue)
    {
        if (!(obj is TechnicalEquip te))
        {
            return propertyValue;
        }

        var lc = te.LoadCategory;
        return lc == LoadingCategory.Heating || lc == LoadingCategory.Board ? 1 : propertyValue;
    }

    protected override IExchangePropertyDescription<NonNegativeScalar> PropertyDescription =>
        CommonFamilies.КаталогЭлектроприемникПеременногоТока.ОтношениеПусковогоТокаКНоминальномуKstart;

    /// <summary>
    /// The processed value is wrapped by NonNegativeScalar.TryCreate, whose success flag is
    /// returned directly.
    /// </summary>
    protected override bool TryCreatePropertyValue(double propertyValue, out NonNegativeScalar evosPropertyValue)
    {
        return NonNegativeScalar.TryCreate(propertyValue, out evosPropertyValue);
    }
}
