/*
 * Maps each lighting-type enum member to its localized display text, supplied to the data layer as
 * a flat array. Even indexes hold enum values and odd indexes hold the matching text.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Properties;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    /// <summary>
    /// The Values array has ten pairs and twenty elements; the first pair is LN and its text, and
    /// the last is IL and its text.
    /// </summary>
    public sealed class EnvironmentLightingTypeEnumConverter : IDataOldFieldEnumConverter
    {
        public object[] Values
        {
            get
            {
                // Built anew on every read, so GetLocalizedString is called again each time. Keep
                // the value-then-text order: dropping or inserting a single element shifts every
                // pairing after it. DIOD is paired with a key whose name differs from the member's
                // own.
                return new object[] {   EnvLightingTypeEnum.LN, WireCommonLocalizationDictionary.ЛН.GetLocalizedString(),
                                        EnvLightingTypeEnum.LL, WireCommonLocalizationDictionary.ЛЛ.GetLocalizedString(),
                                        EnvLightingTypeEnum.KLL, WireCommonLocalizationDictionary.КЛЛ.GetLocalizedString(),
                                        EnvLightingTypeEnum.KG, WireCommonLocalizationDictionary.КГ.GetLocalizedString(),
                                        EnvLightingTypeEnum.MGL, WireCommonLocalizationDictionary.МГЛ.GetLocalizedString(),
                                        EnvLightingTypeEnum.NLND, WireCommonLocalizationDictionary.НЛНД.GetLocalizedString(),
                                        EnvLightingTypeEnum.NLVD, WireCommonLocalizationDictionary.НЛВД.GetLocalizedString(),
                                        EnvLightingTypeEnum.RLVD, WireCommonLocalizationDictionary.РЛВД.GetLocalizedString(),
                                        EnvLightingTypeEnum.DIOD, WireCommonLocalizationDictionary.СД.GetLocalizedString(),
                                        EnvLightingTypeEnum.IL, WireCommonLocalizationDictionary.ИЛ.GetLocalizedString()
                                        };
            }
        }
    }
}
