/*
 * Reports internal failures through the platform message box. When its condition is false, Assert
 * shows a localized error box and then throws; ErrorReport only shows the information text and
 * lets execution continue.
 */
using System;
using Prisarix.ModuleBase;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix
{
  public class CwAssert
  {
    public static void Assert(bool exprResult)
    {
      if (!exprResult)
      {
        CwPlatform.ResolveNotNull<IMessageBox>().Show(PlatformLocalizationDictionary.Bug, LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Ошибка_Prisarix_Assert_), MessageBoxButton.OK, MessageBoxImage.Error);
        // The exception is thrown only after Show returns, so the user sees the failure before
        // callers unwind.
        throw new Exception(LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Ошибка_Prisarix_Assert_));
      }
    }
    public static void ErrorReport(string reportInfo)
    {
      CwPlatform.ResolveNotNull<IMessageBox>().Show(reportInfo, PlatformLocalizationDictionary.BugInformation, MessageBoxButton.OK, MessageBoxImage.Asterisk);
    }
    
    public static void ErrorReport(string format, params object[] args)
    {
      ErrorReport(String.Format(format, args));
    }
  }
}
