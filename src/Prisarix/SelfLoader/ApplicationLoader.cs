using Prisarix.Platform.Platform;

namespace Prisarix.SelfLoader
{
    /// <summary>
    /// Start of the programs that run outside the CAD host (the database editors): builds the platform's container
    /// from the registrations of the loaded Prisarix assemblies.
    /// </summary>
    public static class ApplicationLoader
    {
        /// <summary>
        /// True once a program outside the CAD host has started through this loader; <see cref="OutsideCadHostTypeFilter"/>
        /// then leaves the CAD host's components out of the container.
        /// </summary>
        internal static bool StartedOutsideCadHost { get; private set; }

        public static IContainer StartApplication()
        {
            StartedOutsideCadHost = true;
            return CwPlatform.InitializeContainer();
        }
    }
}
