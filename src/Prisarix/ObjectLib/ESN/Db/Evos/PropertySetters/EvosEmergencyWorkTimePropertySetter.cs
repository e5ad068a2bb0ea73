/*
 * Exports the emergency operating time on the autonomous power unit into the emergency lighting
 * fixture catalog family. It keeps the incoming hour value only for fixtures the checker accepts
 * and converts that value to seconds. When skipped, the fixture family description is excluded as
 * a whole.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    /// <summary>
    /// Установщик свойства СБАП "время работы от блока автономного питания" реализзованный с учетом ограничений модели данных.
    /// </summary>
    public sealed class EvosEmergencyWorkTimePropertySetter : SkippableNonNegativeDoublePropertySetter<Time>
    {
        private const int SecondsInHour = 3600;

        /// <summary>
        /// Accepted objects are emergency lights and light signs without a lamp; every other object
        /// gets NaN in place of the value.
        /// </summary>
        protected override double PreProcessValue(object obj, double propertyValue)
        {
            bool isLightingFixtureToExport = NeedExportDbElLightningPropertyChecker.CheckEmergencyOperatingTimeLightingFixture(obj);
            return isLightingFixtureToExport ? propertyValue : double.NaN;
        }

        protected override IExchangePropertyDescription<Time> PropertyDescription
        {
            get
            {
                return CommonFamilies.КаталогОсветительныйПриборСБап.ВремяРаботыВАварийномРежиме;
            }
        }

        protected override bool TryCreatePropertyValue(double propertyValue, out Time evosPropertyValue)
        {
            // Hours become seconds before Time.TryCreate validates them: 1.5 h gives 1.5 × 3600 =
            // 5400 s.
            return Time.TryCreate(ValueObjectsAccess.Second.FromSecond(propertyValue * SecondsInHour), out evosPropertyValue);
        }

        protected override void OnSkipping(IExchangePropertyValues evosProperties)
        {
            evosProperties.ExcludeFamilyDescription(((IExchangeFamilyDefinition)CommonFamilies.КаталогОсветительныйПриборСБап).Description);
        }
    }
}
