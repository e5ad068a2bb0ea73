using Prisarix.Utils;

namespace Prisarix.Studio
{
    public static class ApplicationPlatformMiddleNameProvider
    {
        public static string GetApplicationMiddleName()
        {
            // Only EvviVel gets a middle name; every other platform gets an empty string.
            if (CwPlatform.CadPlatform == CadPlatform.EvviVel)
            {
                return "BIM";
            }

            return string.Empty;
        }
    }
}
