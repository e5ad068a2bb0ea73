/*
 * Describes the SCS database editor application to the host as an injectable component. The
 * constructor passes an internal name, the registry path from RunnerInfo and a registry provider
 * to the base class. It then fixes the application type, name and company. Most other values are
 * constant defaults.
 */
using System;
using Prisarix.Platform.Platform;
using System.Windows.Forms;
using Prisarix.Platform.Application;
using Prisarix.Platform.IO;
using static Prisarix.OS;
using Prisarix.Utils;
using Prisarix.Studio.Utils;

namespace Prisarix.SCS.DbEditor
{
    [Component]
    public sealed class ScsDbEditorApplicationInfo : ApplicationInformationDbEditorBase, IAppInfo
    {
        /// <summary>
        /// The base constructor receives the provider before the null check below runs.
        /// </summary>
        public ScsDbEditorApplicationInfo(IRegistryDataProvider registryDataProvider) : base("WelterenScs", DataBaseEditorInfo.RunnerInfo.PsScsInstallRegPath, registryDataProvider)
        {
            // Fails fast with an argument exception on a null provider.
            Guard.ThrowIf.Argument.IsNull(registryDataProvider, nameof(registryDataProvider));
            ApplicationType = Studio.ApplicationTypeEnum.Scs;
            ApplicationName = GetApplicationName("Scs");
            Company = "Prisarix";
        }

        public override Studio.ApplicationTypeEnum ApplicationType { get; }

        public sealed override string ApplicationName { get; set; }

        /// <summary>
        /// Placeholder version used until something assigns a real one through the setter.
        /// </summary>
        public override string ProductVersion { get; set; } = "0.0000";

        public override string EnablerFileName { get; set; } = string.Empty;

        public string Company { get; }

        /// <summary>
        /// Reads ShortVersion from the base class each time, so it follows any change to the
        /// product version there.
        /// </summary>
        public string Version => ShortVersion;

        public string Description { get; } = string.Empty;

        public string SupportEmail { get; } = string.Empty;

        public string SupportInet { get; } = string.Empty;
    }
}
