/*
 * Reports an IFC generation result to the user and says whether the result can be used. Critical
 * errors are shown one per line in an error box and make the method return false. Other errors are
 * shown in a warning box, but the method still returns true. When both kinds exist, only the
 * critical errors are shown.
 */
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using System.Linq;
using System.Text;

namespace Prisarix.IfcTools
{
    internal class IfcGenerateResultsChecker
    {
        public static bool CheckGeneratorResult(IfcGenerateResult result, IMessageBox messageBox)
        {
            if (result.CriticalErrors.Any())
            {
                var sb = new StringBuilder();
                foreach (var e in result.CriticalErrors)
                {
                    sb.AppendLine(e);
                };

                messageBox.Show(sb.ToString(), PrisarixIfcToolsLocalizationDictionary.ФайлНеМожетБытьСоздан.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            if (result.Errors.Any())
            {
                var sb = new StringBuilder();
                foreach (var e in result.Errors)
                {
                    sb.AppendLine(e);
                };

                messageBox.Show(sb.ToString(), PrisarixIfcToolsLocalizationDictionary.ВпроцессеСозданияФайлаБылиОбнаруженыСледующиеОшибки.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return true;
        }

    }
}
