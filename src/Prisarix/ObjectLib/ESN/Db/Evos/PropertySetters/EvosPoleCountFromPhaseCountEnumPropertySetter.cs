/*
 * Derives the "number of poles" text from a PhaseCountEnum. The helper parses the enum's string
 * value to an integer and lets EvosSocketPolesPropertyStringRepresentation build the text. The
 * setter writes that text into the AC equipment catalog family with neutral and earth both off.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.Converters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    public static class PoleCountFromPhaseCountEnumHelper
    {
        public static string Represent(PhaseCountEnum phaseCount, bool hasNeutral, bool hasEarth)
        {
            return EvosSocketPolesPropertyStringRepresentation.Represent(GetPhaseCountInt(phaseCount), hasNeutral, hasEarth);
        }

        private static int GetPhaseCountInt(PhaseCountEnum phaseCount)
        {
            string propertyValueStr = phaseCount.GetStringValue();

            // A string value that does not parse as an integer yields -1, which is still passed on
            // to the representation builder.
            return int.TryParse(propertyValueStr, out var result) ? result : -1;
        }
    }

    public sealed class EvosPoleCountFromPhaseCountEnumPropertySetter : EvosPropertySetter<PhaseCountEnum>
    {
        protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties
            , PhaseCountEnum propertyValue)
        {
            Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
            // Both flags are false here, so the pole text is built from the phase count alone.
            return SetCustomEnumPropertyValue(CommonFamilies.КаталогЭлектрооборудованиеПеременногоТока.КоличествоПолюсов, evosProperties, PoleCountFromPhaseCountEnumHelper.Represent(propertyValue, false, false));
        }
    }
}
