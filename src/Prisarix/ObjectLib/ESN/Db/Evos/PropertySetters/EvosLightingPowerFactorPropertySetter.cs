using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    /// <summary>
    /// Установщик свойств СБАП "коэффициент мощности" реализованный с учетом ограничений модели данных.
    /// </summary>
    public sealed class EvosLightingPowerFactorPropertySetter : ZeroToOneDoublePropertySetter
    {
        /// <summary>
        /// Only the target property is given here; range handling for 0 to 1 comes from the base
        /// class.
        /// </summary>
        protected override IExchangePropertyDescription<ZeroToOneScalar> PropertyDescription
        {
            get
            {
                return CommonFamilies.КаталогЭлектроприемникПеременногоТока.КоэффициентМощностиCosϕ;
            }
        }
    }
}
