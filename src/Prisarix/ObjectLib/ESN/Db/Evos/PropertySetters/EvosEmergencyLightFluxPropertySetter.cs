/*
 * Exports the emergency-mode luminous flux of a lighting fixture into the emergency light source
 * catalog family. PreProcessValue takes the number from the exported object rather than from the
 * incoming value, and TryCreatePropertyValue turns it into a LuminousFlux in lumens. OnSkipping
 * drops that family's description from the property set. NeedExportDbElLightningPropertyChecker
 * limits a real value to emergency lights.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Lighting;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    /// <summary>
    /// Установщик свойств СБАП "световой поток в аварийном режиме" реализзованный с учетом ограничений модели данных.
    /// </summary>
    public sealed class EvosEmergencyLightFluxPropertySetter : SkippableNonNegativeDoublePropertySetter<LuminousFlux>
    {
        /// <summary>
        /// The passed value is ignored: an emergency-light DbElLighting yields TotalFlux(true), and
        /// every other object, null included, yields NaN.
        /// </summary>
        protected override double PreProcessValue(object obj, double propertyValue)
        {
            bool isLightingFixtureToExport = NeedExportDbElLightningPropertyChecker.CheckEmergencyLuminousFluxLightingFixture(obj);
            if (isLightingFixtureToExport)
            {
                var lightingFixture = obj as DbElLighting;
                if (lightingFixture != null)
                {
                    return lightingFixture.TotalFlux(true);
                }
            }

            return double.NaN;
        }

        protected override IExchangePropertyDescription<LuminousFlux> PropertyDescription
        {
            get
            {
                return CommonFamilies.КаталогИсточникСветаСБап.СветовойПотокВАварийномРежиме;
            }
        }

        protected override bool TryCreatePropertyValue(double propertyValue, out LuminousFlux evosPropertyValue)
        {
            // The double is read as lumens with no scaling, and the success flag of
            // LuminousFlux.TryCreate is returned as is.
            return LuminousFlux.TryCreate(ValueObjectsAccess.Lumen.FromLumen(propertyValue), out evosPropertyValue);
        }

        protected override void OnSkipping(IExchangePropertyValues evosProperties)
        {
            // The family is cast to IExchangeFamilyDefinition to reach its Description, so the
            // whole light source family is excluded, not only this one property.
            evosProperties.ExcludeFamilyDescription(((IExchangeFamilyDefinition)CommonFamilies.КаталогИсточникСветаСБап).Description);
        }
    }
}
