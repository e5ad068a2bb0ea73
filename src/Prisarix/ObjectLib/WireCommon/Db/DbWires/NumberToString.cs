/*
 * Turns a conductor count into localized text: zero or negative counts give the БезЖил string, and
 * positive counts go to string.Format with the _0__жильные template, so 3 is passed as its first
 * argument.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    public class NumberToString
    {
        public static string GetStringOfNumber(int number)
        {
            if (number <= 0)
            {
                return Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.БезЖил);
            }
            else
            {
                return string.Format(Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary._0__жильные), number);
            }
        }
    }
}
