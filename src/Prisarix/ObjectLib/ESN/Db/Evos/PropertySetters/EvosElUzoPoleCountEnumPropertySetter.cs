/*
 * Writes an ElUzoPoleCountEnum value into the same "number of poles" custom-enum property that the
 * ElPoleCountEnum setter fills. The enum goes through GetStringValue, and whatever
 * SetCustomEnumPropertyValue reports is returned.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    ///<summary>Установщик свойства состава ЭО для типа ElUzoPoleCountEnum в список значений ЭО "количество полюсов"</summary>
    public sealed class EvosElUzoPoleCountEnumPropertySetter : EvosPropertySetter<ElUzoPoleCountEnum>
    {
        protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties
            , ElUzoPoleCountEnum propertyValue)
        {
            // A null property set throws here, so neither the enum conversion nor the base helper
            // runs.
            Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
            return SetCustomEnumPropertyValue(CommonFamilies.КаталогЭлектрооборудованиеПеременногоТока.КоличествоПолюсов, evosProperties, propertyValue.GetStringValue());
        }
    }
}
