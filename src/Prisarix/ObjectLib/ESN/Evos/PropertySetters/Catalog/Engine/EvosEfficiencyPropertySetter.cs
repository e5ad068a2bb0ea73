/*
 * Supplies efficiency for the Evos catalog electric motor, limited to the zero-to-one range by the
 * skippable base class. Only engine-category equipment passes a real value.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;

using Prisarix.CAE.Db.Evos;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Electrica;
using EvosPropertySetters = Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Evos.PropertySetters.Catalog.Engine;

public sealed class EvosEfficiencyPropertySetter : EvosPropertySetters.SkippableZeroToOneDoublePropertySetter
{
    /// <summary>
    /// Any object that is not a TechnicalEquip, and any category other than Engine, gives NaN to
    /// the base class instead of a number. An engine with 0.92 passes 0.92.
    /// </summary>
    protected override double PreProcessValue(object obj, double propertyValue)
    {
        if (!(obj is TechnicalEquip te))
        {
            return double.NaN;
        }

        if (te.LoadCategory != LoadingCategory.Engine)
        {
            return double.NaN;
        }

        return propertyValue;
    }

    protected override IExchangePropertyDescription<ZeroToOneScalar> PropertyDescription =>
        CommonFamilies.КаталогЭлектрическийДвигатель.Кпд;
}
