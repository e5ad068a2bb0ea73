/*
 * Writes a pole-count string unchanged into the "number of poles" custom-enum property of the AC
 * electrical equipment catalog family, through the inherited SetCustomEnumPropertyValue.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    ///<summary>Установщик свойства состава ЭО для типа string в список значений ЭО "количество полюсов"</summary>
    public sealed class EvosSocketPolesPropertySetter : EvosPropertySetter<string>
    {
        protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties
            , string propertyValue)
        {
            // Only the property set is null-checked; propertyValue goes through exactly as given.
            Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
            return SetCustomEnumPropertyValue(CommonFamilies.КаталогЭлектрооборудованиеПеременногоТока.КоличествоПолюсов, evosProperties, propertyValue);
        }
    }
}
