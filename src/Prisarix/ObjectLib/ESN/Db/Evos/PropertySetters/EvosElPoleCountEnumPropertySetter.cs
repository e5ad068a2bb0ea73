/*
 * Writes an ElPoleCountEnum value into the "number of poles" custom-enum property of the AC
 * electrical equipment catalog family. It does this by passing the enum's string value to the
 * inherited SetCustomEnumPropertyValue and returning that result unchanged.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    ///<summary>Установщик свойства состава ЭО для типа ElPoleCountEnum в список значений ЭО "количество полюсов"</summary>
    public sealed class EvosElPoleCountEnumPropertySetter : EvosPropertySetter<ElPoleCountEnum>
    {
        protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties
            , ElPoleCountEnum propertyValue)
        {
            // A null property set throws here, before any conversion; the enum argument itself
            // needs no null check.
            Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
            return SetCustomEnumPropertyValue(CommonFamilies.КаталогЭлектрооборудованиеПеременногоТока.КоличествоПолюсов, evosProperties, propertyValue.GetStringValue());
        }
    }
}
