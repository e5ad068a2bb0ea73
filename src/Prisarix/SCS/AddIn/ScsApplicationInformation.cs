/*
 * Describes the SCS application to the platform. Menu, enabler and user-data names are fixed.
 * Company, version and support link are decided once at construction from the current CAD
 * platform.
 */
using Prisarix.Acad;
using Prisarix.Platform.Application;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn {
    [Component]
    public sealed class ScsApplicationInformation : IPartOfApplicationInformation {
        public ScsApplicationInformation(ICadProtectionInformation cadProtectionInformation) {
            Guard.ThrowIf.Argument.IsNull(cadProtectionInformation, nameof(cadProtectionInformation));

            Company = PlatformInformation.GetDeveloperCompany(CwPlatform.CadPlatform);
            // The version name comes from whichever ICadProtectionInformation the container
            // injects; each of those classes is tied to one CAD platform.
            Version = cadProtectionInformation.GetVersionName();

            // Only evviVel and BricsCAD get a support link. On other platforms, and for
            // SupportEmail on every platform, the value stays null.
            if (CwPlatform.CadPlatform == CadPlatform.EvviVel) {
                SupportInet = "https://support.example/support/";
            }

            if (CwPlatform.CadPlatform == CadPlatform.BricsCad) {
                SupportInet = "http://vendor.example/Solution/Scs";
            }

            // Description is an empty string rather than null.
            Description = string.Empty;
        }

        public ApplicationTypeEnum ApplicationType => ApplicationTypeEnum.SCS;
        public string EnablerFileName => "scsenablers.xml";

        public string Company { get; }
        public string Version { get; }
        public string Description { get; }
        public string SupportEmail { get; }
        public string SupportInet { get; }

        /// <summary>
        /// The three menu file names differ only in extension; which of them is used is not decided
        /// here.
        /// </summary>
        public string MenuFileName => "scsmenu.MNU";
        public string CuiFileName => "scsmenu.cui";
        public string CuixFileName => "scsmenu.cuix";
        public string MenuGroupName => "PS_SCS";
        public string MenuMainToolbarName => "СКС";
        public string UserDataDirectoryName => "WelterenScs";
    }
}
