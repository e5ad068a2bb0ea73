/*
 * Describes the heating application to the host. It supplies fixed file names for the menu, CUI
 * and enablers, the menu group and toolbar name, and the user data folder name. Company and
 * Version are read once at construction: Company from the current CAD platform, and Version from
 * the injected ICadProtectionInformation, such as the AutoCAD or BricsCAD classes with their fixed
 * version names.
 */
using Prisarix.Acad;
using Prisarix.Platform.Application;
using Prisarix.Platform.Platform;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Common.Guard;

namespace Prisarix.Heating.AddIn
{
    [Component]
    public sealed class HtApplicationInformation : IPartOfApplicationInformation, IAppInfo
    {
        /// <summary>
        /// The null check runs before any value is read, so a missing protection source throws
        /// instead of leaving Version unset.
        /// </summary>
        public HtApplicationInformation(ICadProtectionInformation cadProtectionInformation)
        {
            ThrowIf.Argument.IsNull(cadProtectionInformation, nameof(cadProtectionInformation));

            Company = PlatformInformation.GetDeveloperCompany(CwPlatform.CadPlatform);
            Version = cadProtectionInformation.GetVersionName();
            // A support link is set only for EvviVel and BricsCAD. On any other platform
            // SupportInet stays null.
            if (CwPlatform.CadPlatform == CadPlatform.EvviVel)
            {
                SupportInet = "https://support.example/support/";
            }
            if (CwPlatform.CadPlatform == CadPlatform.BricsCad)
            {
                SupportInet = "http://solutions.example/Solution/Heating";
            }
            // Description is always the empty string, never null.
            Description = string.Empty;
        }

        public ApplicationTypeEnum ApplicationType => ApplicationTypeEnum.Heating;

        public string EnablerFileName => "htenablers.xml";

        public string Company { get; }

        public string Version { get; }

        public string Description { get; }

        public string SupportEmail { get; }

        public string SupportInet { get; }

        public string MenuFileName => "Htmenu.MNU";

        public string CuiFileName => "Htmenu.cui";

        public string CuixFileName => "Htmenu.cuix";

        public string MenuGroupName => "PS_HEATING";

        public string MenuMainToolbarName => "Отопление";

        public string UserDataDirectoryName => "WelterenHeating";
    }
}
