using Prisarix.Platform.Platform;

namespace Prisarix.SelfLoader
{
    /// <summary>
    /// Start of the programs that run outside the CAD host (the database editors): builds the platform's container
    /// from the registrations of the loaded Prisarix assemblies.
    /// </summary>
    public static class ApplicationLoader
    {
        public static IContainer StartApplication()
        {
            return CwPlatform.InitializeContainer();
        }
    }
}
