/*
 * Supplies the Electrica application's identity to the host. File, menu and folder names are fixed
 * properties. Company, version and support link are worked out once in the constructor from the
 * current CAD platform and the injected protection information. The version therefore comes from
 * that object's GetVersionName; with the AutoCad class in this document it would be "22.0".
 */
using Prisarix.Acad;
using Prisarix.Platform.Application;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn
{
    [Component]
    public sealed class ElApplicationInformation : IPartOfApplicationInformation
    {
        public ElApplicationInformation(ICadProtectionInformation cadProtectionInformation)
        {
            // The null check runs before any property is set, so a missing protection object fails
            // construction instead of leaving Version unset.
            Guard.ThrowIf.Argument.IsNull(cadProtectionInformation, nameof(cadProtectionInformation));

            Company = PlatformInformation.GetDeveloperCompany(CwPlatform.CadPlatform);
            Version = cadProtectionInformation.GetVersionName();
            // SupportInet is set only for EvviVel and BricsCad; on any other platform it stays
            // null, and so does SupportEmail, which is never assigned.
            if (CwPlatform.CadPlatform == CadPlatform.EvviVel) SupportInet = "https://support.example/support/";
            if (CwPlatform.CadPlatform == CadPlatform.BricsCad) SupportInet = "http://partner.example/Solution/Electric";
            // Description is an empty string rather than null, unlike SupportEmail.
            Description = string.Empty;
        }

        #region ICaeAppInfo Members

        public ApplicationTypeEnum ApplicationType => ApplicationTypeEnum.Electrica;
        public string EnablerFileName => "elsenablers.xml";
        public string Company { get; }
        public string Version { get; }
        public string Description { get; }
        public string SupportEmail { get; }
        public string SupportInet { get; }

        /// <summary>
        /// The MNU, CUI and CUIX names share one base name and differ only in their extension.
        /// </summary>
        public string MenuFileName => "electricamenu.MNU";

        public string CuiFileName => "electricamenu.cui";
        public string CuixFileName => "electricamenu.cuix";

        public string MenuGroupName => "PS_ELECTRICA";

        public string MenuMainToolbarName => "Электрика";
        public string UserDataDirectoryName => "WelterenEl";

        #endregion
    }
}
