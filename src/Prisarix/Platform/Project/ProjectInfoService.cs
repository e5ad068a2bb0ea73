/*
 * Holds static, process-wide license and project state. It reads the Lcm assigned by callers and
 * the IProjectInfo passed to SetPropjectInfo, and falls back to defaults when neither is set.
 */
using System.Diagnostics;
using Prisarix.Platform.Licensing;
using Prisarix.Reflection;

namespace Prisarix.Platform.Project
{
  public static class ProjectInfoService
  {
    private static IProjectInfo _projectInfo;

    public static ILcm Lcm { get; set; }
    /// <summary>
    /// Returns true when no Lcm is set, and otherwise for every license value except Basic.
    /// </summary>
    public static bool IsFv => Lcm == null ? true : Lcm.LicenseValue != Licensing.LicenseValue.Basic;

    public static string LicenseValue
    {
      [DebuggerStepThrough]
      get
      {
        if (Lcm == null)
        {
          return string.Empty;
        }

        return EnumManager.GetStringValue(Lcm.LicenseValue);
      }
    }

    public static void SetPropjectInfo(IProjectInfo projectInfo)
    {
      _projectInfo = projectInfo;
    }

    public static bool IsProjectOpened
    {
      [DebuggerStepThrough]
      get
      {
        // Stays false until SetPropjectInfo receives a non-null info.
        if (_projectInfo == null)
        {
          return false;
        }

        return _projectInfo.IsProjectOpened;
      }
    }
  }
}
