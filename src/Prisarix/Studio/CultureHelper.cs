/*
 * Switches the calling thread's formatting and UI culture to Russian (ru-RU); other threads keep
 * theirs.
 */
using System.Globalization;
using System.Threading;

namespace Prisarix.Studio
{
    public static class CultureHelper
    {
        public static void SetRuCulture()
        {
            var cultureInfo = new CultureInfo("ru-RU");
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
    }
}
