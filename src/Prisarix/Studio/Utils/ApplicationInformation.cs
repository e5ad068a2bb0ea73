/*
 * Static shortcuts that resolve IApplicationInformation from the platform container on every
 * property read and return one of its values. Nothing is cached here, so each read uses the
 * instance registered at that moment.
 */
using Prisarix.Utils;

namespace Prisarix.Studio.Utils
{
    public static class ApplicationInformation
    {
        public static string ProductVersion => CwPlatform.ResolveNotNull<IApplicationInformation>().ProductVersion;

        public static int BranchVersion => CwPlatform.ResolveNotNull<IApplicationInformation>().BranchVersion;

        public static ApplicationTypeEnum ApplicationType => CwPlatform.ResolveNotNull<IApplicationInformation>().ApplicationType;

        public static string ApplicationName => CwPlatform.ResolveNotNull<IApplicationInformation>().ApplicationName;

        public static string EnablerFileName => CwPlatform.ResolveNotNull<IApplicationInformation>().EnablerFileName;

        public static string ShortVersion => CwPlatform.ResolveNotNull<IApplicationInformation>().ShortVersion;
    }
}
