/*
 * Company and Version are read once in the constructor, from the current CAD platform and the
 * protection information; all other values are fixed strings or the OPS application type, and no
 * property can change after construction.
 */
using Prisarix.Acad;
using Prisarix.Platform;
using Prisarix.Platform.Application;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Modul
{
/// <summary>
/// Supplies product, menu and support details for the OPS application.
/// </summary>
[Component]
public sealed class OpsApplicationInformation : IPartOfApplicationInformation
{
    public OpsApplicationInformation(ICadProtectionInformation cadProtectionInformation)
    {
        Guard.ThrowIf.Argument.IsNull(cadProtectionInformation, "cadProtectionInformation");

        // Both values are read at construction time, so the properties keep them even if their
        // sources report something else later.
        Company = PlatformInformation.GetDeveloperCompany(CwPlatform.CadPlatform);
        Version = cadProtectionInformation.GetVersionName();

        // SupportInet is set only for the two named CAD platforms. On any other platform it stays
        // null. SupportEmail is always null.
        if (CwPlatform.CadPlatform == CadPlatform.EvviVel)
        {
            SupportInet = "https://support.vendor.example/support/";
        }

        if (CwPlatform.CadPlatform == CadPlatform.BricsCad)
        {
            SupportInet = "http://partner.vendor.example/Solution/Security";
        }

        // Description is an empty string rather than null, so callers reading it get a non-null
        // value, unlike SupportEmail.
        Description = string.Empty;
    }

    public ApplicationTypeEnum ApplicationType { get { return ApplicationTypeEnum.OPS; } }

    public string EnablerFileName { get { return "opsenablers.xml"; } }

    public string Company { get; }

    public string Version { get; }

    public string Description { get; }

    public string SupportEmail { get; }

    public string SupportInet { get; }

    /// <summary>
    /// The three menu file names share one base name and differ only by extension.
    /// </summary>
    public string MenuFileName { get { return "opsmenu.MNU"; } }

    public string CuiFileName { get { return "opsmenu.cui"; } }

    public string CuixFileName { get { return "opsmenu.cuix"; } }

    public string MenuGroupName { get { return "PS_OPS"; } }

    public string MenuMainToolbarName { get { return "ОПС"; } }

    public string UserDataDirectoryName { get { return "WelterenOps"; } }
}
}
